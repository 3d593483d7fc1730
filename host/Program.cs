/*
 * Readies Forms and the manifest values, lets STORE_URL replace the store address, then loads the
 * app.
 */
using System;
using SelvoZo;
using Xamarin.Essentials;
using Xamarin.Forms;

Forms.Init();
// The manifest's values.
AppInfo.PackageName = "com.example.englishapp";
AppInfo.VersionString = "1.0";
string storeUrl = Environment.GetEnvironmentVariable("STORE_URL");
if (storeUrl != null)
{
    Global.StoreUrl = storeUrl;
}
Forms.LoadApplication(new App());
