// The start: plays Android's part and no more. It creates MainActivity through the Android stand-in,
// as a phone's launcher starts the MainLauncher activity, waits until the first loads have ended and
// prints the start page; then it presses the menu's "Настройки" button as a person does and prints
// the Settings page.
using System;
using System.Linq;
using System.Threading;
using Android.App;
using TriMobile.Droid;
using TriMobile.Interfaces;
using TriMobile.Models;
using TriMobile.UserControls;
using TriMobile.ViewModels;
using Xamarin.Forms;

Activity.Create<MainActivity>();
var page = Xamarin.Forms.Application.Current.MainPage;
var main = (MainViewModel)page.BindingContext;
var store = DependencyService.Get<IDataStore>();
var assignments = (AssignmentViewModel)Find<AssignmentView>(page).BindingContext;
// The start's offices are loaded once the store holds them or the server's reason.
WaitWhile(() => string.IsNullOrEmpty(store.LastError) && !store.GetItemsAsync<OfficeInfo>().Result.Any() || assignments.IsRefreshing);

Console.WriteLine($"VisiblePage: {main.VisiblePage}");
Console.WriteLine($"Assignments: {assignments.Assignments.Count}; Status: {assignments.Status}");
foreach (var assignment in assignments.Assignments)
{
    Console.WriteLine($"  {assignment.Number} {assignment.VehicleName} {assignment.RegisterNumber} {assignment.DateTimeOut:g}: {assignment.State}");
    foreach (var service in assignment.Services)
    {
        Console.WriteLine($"    {service.ServiceName}: {service.State}");
    }
}

Find<Button>(page, button => button.Text == "Настройки").SendClicked();
var settings = (SettingsViewModel)Find<SettingsView>(page).BindingContext;
WaitWhile(() => settings.IsRefreshing || assignments.IsRefreshing);
Console.WriteLine($"Settings: {settings.Offices.Count} office(s); LastError: {settings.LastError}");
foreach (var office in settings.Offices)
{
    Console.WriteLine($"  {office.Name}, {office.Address}{(office.IsDefault ? " (default)" : "")}");
}

static void WaitWhile(Func<bool> busy)
{
    for (int quiet = 0, tries = 0; quiet < 10 && tries < 300; tries++)
    {
        Thread.Sleep(100);
        quiet = busy() ? 0 : quiet + 1;
    }
}

static T Find<T>(Element element, Func<T, bool> match = null) where T : Element =>
    element is T found && (match == null || match(found))
        ? found
        : element.LogicalChildren.Select(child => Find(child, match)).FirstOrDefault(result => result != null);
