/*
 * Runs the app against an in-process web service for end-to-end tests. Server, shared through the
 * App collection fixture, hosts the service on a loopback port with data from TestOffices.json,
 * publishes its address in TRIMOBILE_SERVICE_URL and offers a SOAP client for checking what the
 * service holds. Each Phone is a fresh device: it authorises its QR codes with the server, clears
 * the app's static store, creates MainActivity and waits for the first load. The static helpers
 * search the Xamarin.Forms element tree and raise clicks, taps, pans and refreshes as a person
 * would, and WaitFor polls until the app's asynchronous work is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Android.App;
using MobileWebResource;
using Microsoft.AspNetCore.Builder;
using Ralnevio.Interfaces.WebInterfaces.Models;
using SkiaSharp;
using TriMobile.Common;
using TriMobile.Droid;
using TriMobile.Interfaces;
using TriMobile.Models;
using TriMobile.UserControls;
using TriMobile.ViewModels;
using Xamarin.Forms;
using Xunit;
using ZXing;
using ZXing.QrCode;

namespace TriMobile.Tests
{
    /// <summary>
    /// xUnit builds one Server for all test classes in the App collection and disposes it after the
    /// last of them has run.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<Server>
    {
    }

    /// <summary>
    /// The web service replacement, in-process on a free 127.0.0.1 port with the tests' own data.
    /// </summary>
    public class Server : IDisposable
    {
        public const string OfficeA = "00000000-0000-0000-0000-0000000000a1", QrA = "00000000-0000-0000-0000-0000000000c1", QrB = "00000000-0000-0000-0000-0000000000c2", QrC = "00000000-0000-0000-0000-0000000000c3";
        private readonly WebApplication _app;
        public readonly MobileWebResourceSoap Client;

        public Server()
        {
            // Port 0 makes the operating system choose a free port, so the real address is known
            // only after StartAsync.
            _app = MobileWebResourceServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Path.Combine(AppContext.BaseDirectory, "TestOffices.json") });
            _app.StartAsync().Wait();
            var url = _app.Urls.First() + "/MobileWebResource.asmx";
            // Set before any Phone is created, since the fixture is constructed before the
            // collection's tests run.
            Environment.SetEnvironmentVariable("TRIMOBILE_SERVICE_URL", url);
            Client = new MobileWebResourceSoapClient(new BasicHttpBinding(), new EndpointAddress(url));
        }

        public T[] Get<T>(string deviceId, ActionTypes actionType)
        {
            // A request is first enqueued for this device and action, then its response is fetched
            // with the returned identifier; the response is the base64 gzipped JSON that
            // ZippedJsonHelper reads.
            var response = Client.GetActionResponseToMobile(deviceId, Client.EnqueueMobileRequest(deviceId, actionType.ToString(), ""));
            return ZippedJsonHelper.GetObjectFromZippedString<T[]>(response, new ServiceInfoConverter());
        }

        public AssignmentServiceUsageState StateOf(string deviceId, string serviceName)
        {
            // Single throws unless exactly one service with this name exists across all of the
            // device's assignments.
            return Get<AssignmentInfo>(deviceId, ActionTypes.GetAssignments).SelectMany(a => a.Services).Single(s => s.ServiceName == serviceName).State;
        }

        public void Dispose()
        {
            // Blocks until the host started by the constructor has stopped.
            _app.StopAsync().Wait();
        }
    }

    /// <summary>
    /// The app on a new device, started as the launcher starts it, and the controls a person works.
    /// </summary>
    public class Phone
    {
        /// <summary>
        /// A new identifier for each phone, so the server sees every phone as a separate device.
        /// </summary>
        public readonly string DeviceId = Guid.NewGuid().ToString();
        public readonly Page Page;
        public readonly MainViewModel Main;
        public readonly AssignmentViewModel Assignments;

        public Phone(Server server = null, string cameraImage = null, params string[] qrGuids)
        {
            // Both variables are set before MainActivity is created; a null camera image removes
            // that variable.
            Environment.SetEnvironmentVariable("ANDROID_ID", DeviceId);
            Environment.SetEnvironmentVariable("TRIMOBILE_CAMERA_IMAGE", cameraImage);
            // server may be null only when no QR identifiers are given; each one that is given is
            // authorised for this device before the app starts.
            qrGuids.ToList().ForEach(qr => server.Client.Auth(qr, DeviceId, "test"));
            // A new phone is a new process: the app's static state starts anew.
            foreach (var list in new[] { "_offices", "_assignments" })
            {
                ((IList)typeof(DataStoreOffice).GetField(list, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            }
            // Makes the settings view model behave as it does on a first start.
            typeof(SettingsViewModel).GetField("_isJustStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            Activity.Create<MainActivity>();
            Page = Xamarin.Forms.Application.Current.MainPage;
            Main = (MainViewModel)Page.BindingContext;
            // Taken from the first AssignmentView found in the page tree.
            Assignments = (AssignmentViewModel)Find<AssignmentView>(Page).BindingContext;
            // The start's offices are loaded once the store holds them or the server's reason.
            var store = DependencyService.Get<IDataStore>();
            WaitFor(() => (store.LastError != "" || store.GetItemsAsync<OfficeInfo>().Result.Any()) && !Assignments.IsRefreshing);
        }

        /// <summary>
        /// The view model of the Settings page that is shown now.
        /// </summary>
        public SettingsViewModel Settings => (SettingsViewModel)Find<SettingsView>(Page).BindingContext;

        public SettingsViewModel ShowSettings()
        {
            Click(Page, "Настройки");
            WaitFor(() => !Settings.IsRefreshing && !Assignments.IsRefreshing);
            return Settings;
        }

        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            // Returns the first match in a depth-first walk that visits each element before its
            // children; First throws if nothing matches.
            return All<T>(root).First(e => match == null || match(e));
        }

        public static IEnumerable<T> All<T>(Element root) where T : Element
        {
            // Recurses through LogicalChildren, so only elements reachable that way are found.
            return (root is T found ? new[] { found } : new T[0]).Concat(root.LogicalChildren.SelectMany(All<T>));
        }

        public static void Click(Element root, string text)
        {
            // Matches the button text exactly, and the first such button in the tree is clicked.
            Find<Button>(root, b => b.Text == text).SendClicked();
        }

        public static List<View> Rows(ListView list)
        {
            // Every templated cell must be a ViewCell, or the cast throws.
            return ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<ViewCell>().Select(c => c.View).ToList();
        }

        public ListView List<TView>() where TView : Element
        {
            return Find<ListView>(Find<TView>(Page));
        }

        public static void Refresh(ListView list)
        {
            ((IListViewController)list).SendRefreshing();
        }

        public static void Tap(View view)
        {
            // The view must carry exactly one tap recognizer, or Single throws.
            view.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(view);
        }

        public void Pan()
        {
            // Takes the first Grid that has any gesture recognizer, and that Grid's only
            // recognizer must be a pan controller.
            var pages = Find<Grid>(Page, g => g.GestureRecognizers.Any());
            ((IPanGestureController)pages.GestureRecognizers.Single()).SendPan(pages, 0, 100, 1);
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Checks the condition every 50 ms and fails the test once 20 s pass without it
            // holding; the condition is tested before the deadline.
            for (var end = DateTime.Now.AddSeconds(20); !condition(); Thread.Sleep(50))
            {
                Assert.True(DateTime.Now < end, "timed out");
            }
            // Once the condition holds, a further 300 ms pass before returning.
            Thread.Sleep(300);
        }

        /// <summary>
        /// A picture of the QR code that holds the text, made with ZXing.Net's writer.
        /// </summary>
        public static string QrImage(string text)
        {
            // Encodes the text into a 200 by 200 matrix of modules.
            var matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 200, 200);
            using (var bitmap = new SKBitmap(matrix.Width, matrix.Height))
            {
                for (var x = 0; x < matrix.Width; x++)
                    for (var y = 0; y < matrix.Height; y++)
                        bitmap.SetPixel(x, y, matrix[x, y] ? SKColors.Black : SKColors.White);
                // A new GUID name keeps images from different calls apart; the file stays in the
                // temp folder for the caller to use.
                var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
                File.WriteAllBytes(path, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
                return path;
            }
        }
    }
}
