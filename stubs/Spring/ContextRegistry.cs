namespace Spring.Context
{
    public interface IApplicationContext
    {
        object GetObject(string name);
    }
}

namespace Spring.Context.Support
{
    public static class ContextRegistry
    {
        public static Spring.Context.IApplicationContext GetContext()
        {
            return null;
        }
    }
}
