/// <summary>
/// Declares a numeric filter: push samples in, read the current output, reset to a starting value.
/// </summary>
public interface Filter
{
    void push(double datum);
    double get();
    void reset(double init);
}
