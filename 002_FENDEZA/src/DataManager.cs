/// <summary>
/// Declares an empty Data class and a DataManager with only an empty constructor.
/// </summary>
public class Data
{
}

public class DataManager
{
    public DataManager()
    {
    }
}
