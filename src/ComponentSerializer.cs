/// <summary>
/// Declares a source that reports whether it has data, plus that data's name and value.
/// </summary>
public interface ComponentSerializer
{
    bool HasData();
    string GetDataName();
    object GetData();
}
