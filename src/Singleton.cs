public abstract class Singleton<T> where T : class, new()
{
	// code for instance T 

    /// <summary>
    /// Use static value t to instance T
    /// </summary>
    static T t;
    /// <summary>
    /// protected can let other class not new Singleton, only in child can use
    /// </summary>
	protected Singleton() { }
    
    /// <summary>
    /// Every time Singleton<T>.instance is used, if t is null it creates a new T, otherwise it returns the existing t
    /// </summary>
	public static T instance
	{
		// The instance is created on the first read and then kept. There is one per closed type T,
		// shared by every caller.
		get { return t ?? (t = new T()); }
	}
}
