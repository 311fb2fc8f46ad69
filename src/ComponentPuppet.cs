/// <summary>
/// Declares a receiver that reports a data name and accepts an untyped data object.
/// </summary>
public interface ComponentPuppet
{
    string GetDataName();
    void PutData(object data);
}
