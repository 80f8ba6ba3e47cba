/// <summary>
/// 单例基类: Instance 与 GetInstance() 返回同一个对象
/// </summary>
public class Singleton<T> where T : new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Built on first use through either accessor with T's parameterless constructor; every
            // later call returns that same object.
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    public static T GetInstance()
    {
        return Instance;
    }
}
