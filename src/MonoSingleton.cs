/// <summary>
/// The singleton base under the name its users give it, without importing FL.
/// </summary>
public class MonoSingleton<T> : FL.MonoSingleton<T> where T : MonoSingleton<T>
{
}
