/// <summary>
/// Declares TMethod, a class whose only member is an empty public constructor.
/// </summary>
public class TMethod
{
    public TMethod()
    {
    }
}
