/*
 * Reads the installed package's version name and version code from Android's PackageManager,
 * registered with the DependencyService as the IAppVersion implementation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using AndroidApp = Android.App.Application;
using BriviRix.Models;
using BriviRix.Services;
using Xamarin.Forms.Xaml;
using Android.Graphics;

[assembly: Dependency(typeof(BriviRix.Droid.Helpers.VersionAndroid))]
namespace BriviRix.Droid.Helpers
{
    public class VersionAndroid : IAppVersion
    {
        public string GetVersion()
        {
            Android.Content.Context context = AndroidApp.Context;
            // Flag 0 requests only basic package info, which already carries the version fields.
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public int GetBuild()
        {
            Android.Content.Context context = AndroidApp.Context;
            // VersionCode is the integer build number from the manifest, whereas GetVersion
            // returns the display string VersionName.
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
        }
    }
}
