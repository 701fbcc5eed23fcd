/// <summary>
/// Declares two empty classes, DataManager and Data, with no members.
/// </summary>
public class DataManager
{


}

public class Data
{
}
