/// <summary>
/// Holds two values that are set once by an assembly-internal constructor.
/// </summary>
public class Pair<T1, T2> {

    internal Pair(T1 first, T2 second) {
        First = first;
        Second = second;
    }

    public T1 First { get; private set; }

    public T2 Second { get; private set; }
}
