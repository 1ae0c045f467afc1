/*
 * Builds one T on the first read of Instance and returns that same object on every later read; T
 * needs a parameterless constructor.
 */
namespace DesignPattern
{
    /// <summary>
    /// 單例: 第一次取用 Instance 時建立唯一的 T
    /// </summary>
    public class SignleTon<T> where T : new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new T();

                return _instance;
            }
        }
    }
}
