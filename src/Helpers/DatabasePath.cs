/*
 * Supplies the on-device location of the local database file, registered with the Xamarin.Forms
 * DependencyService so shared code can obtain it through IDBPath.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;
using System;
using Xamarin.Forms;
using AndroidApp = Android.App.Application;
using AndroidOS = Android.OS;
using BriviRix.Models;
using BriviRix.Services;
using System.IO;
using Xamarin.Forms.Xaml;
using Android.Content.Res;

[assembly: Dependency(typeof(BriviRix.Droid.Helpers.DatabasePath))]
namespace BriviRix.Droid.Helpers
{
    public class DatabasePath : IDBPath
    {
        public DatabasePath()
        {
        }
        /// <summary>
        /// Returns the full path of solmemex.db inside a solmemex folder under the app's private
        /// MyDocuments folder.
        /// </summary>
        public string GetPlatformDBPath()
        {
            string folderName = "solmemex";
            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), folderName);
            // The folder is created up front so a caller opening the returned path never finds its
            // directory missing; on later calls it already exists and nothing is created.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The file itself is not created here, only its full path is built.
            path = Path.Combine(path, "solmemex.db");

            return path;
        }
    }
}
