/// <summary>
/// Reversible command: Do transforms the input and Undo reverses it, both returning T.
/// </summary>
public interface ICommand<T>
{
    T Do ( T input );
    T Undo ( T input );
}
