// Stand-in for Spring.NET's application context (Spring.Core, not served here): only ContextRegistry.GetContext()
// and GetObject(name). The objects are named in the program's own .config file, in appSettings:
//   <add key="Spring.NAME" value="assembly-qualified type name" />
// and GetObject(NAME) creates that type with its constructor without arguments.
using System;
using System.Configuration;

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
        private static readonly Spring.Context.IApplicationContext s_context = new AppSettingsContext();

        public static Spring.Context.IApplicationContext GetContext()
        {
            return s_context;
        }

        private class AppSettingsContext : Spring.Context.IApplicationContext
        {
            public object GetObject(string name)
            {
                string sType = ConfigurationManager.AppSettings["Spring." + name];
                if (string.IsNullOrEmpty(sType))
                    throw new ConfigurationErrorsException("No object named '" + name + "' is defined (appSettings key 'Spring." + name + "').");
                return Activator.CreateInstance(Type.GetType(sType, true));
            }
        }
    }
}
