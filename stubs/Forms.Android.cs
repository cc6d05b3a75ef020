// Stand-in for Xamarin.Forms.Platform.Android, which ships only in the package's Android build.
using System;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Forms
    {
        /// <summary>Lets DependencyService find the [assembly: Dependency] types in the loaded
        /// assemblies; no other platform service is answered.</summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = DispatchProxy.Create<IPlatformServices, PlatformServices>();
        }

        class PlatformServices : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name == nameof(IPlatformServices.GetAssemblies)
                ? AppDomain.CurrentDomain.GetAssemblies() : throw new NotSupportedException(targetMethod.Name);
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
        }
    }
}
