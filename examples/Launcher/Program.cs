// The start: plays Android's part and no more. It creates MainActivity through the Android stand-in,
// as a phone's launcher starts the MainLauncher activity, waits until the first loads have ended and
// prints what the pages hold.
using System;
using System.Linq;
using System.Threading;
using Android.App;
using TriMobile.Droid;
using TriMobile.UserControls;
using TriMobile.ViewModels;
using Xamarin.Forms;

Activity.Create<MainActivity>();
var page = Xamarin.Forms.Application.Current.MainPage;
var main = (MainViewModel)page.BindingContext;
var settings = (SettingsViewModel)Find<SettingsView>(page).BindingContext;
var assignments = (AssignmentViewModel)Find<AssignmentView>(page).BindingContext;
for (int quiet = 0, tries = 0; quiet < 10 && tries < 300; tries++)
{
    Thread.Sleep(100);
    quiet = settings.IsRefreshing || assignments.IsRefreshing ? 0 : quiet + 1;
}

Console.WriteLine($"VisiblePage: {main.VisiblePage}");
Console.WriteLine($"Settings: {settings.Offices.Count} office(s); LastError: {settings.LastError}");
foreach (var office in settings.Offices)
{
    Console.WriteLine($"  {office.Name}, {office.Address}{(office.IsDefault ? " (default)" : "")}");
}
Console.WriteLine($"Assignments: {assignments.Assignments.Count}; Status: {assignments.Status}");
foreach (var assignment in assignments.Assignments)
{
    Console.WriteLine($"  {assignment.Number} {assignment.VehicleName} {assignment.RegisterNumber} {assignment.DateTimeOut:g}: {assignment.State}");
    foreach (var service in assignment.Services)
    {
        Console.WriteLine($"    {service.ServiceName}: {service.State}");
    }
}

static T Find<T>(Element element) where T : Element =>
    element as T ?? element.LogicalChildren.Select(Find<T>).FirstOrDefault(found => found != null);
