/*
 * Each test builds a Phone, links it through the server's QR codes where needed, drives the UI
 * with Click, Tap, Refresh and Pan on the element tree, and waits with WaitFor for the
 * asynchronous loads before it asserts. Assertions read either the view models or the server
 * itself, which the tests also call directly to link a device or read a stored state.
 */
using System;
using System.Linq;
using System.Threading;
using Ralnevio.Interfaces.WebInterfaces.Models;
using TriMobile.Interfaces;
using TriMobile.Models;
using TriMobile.UserControls;
using TriMobile.ViewModels;
using Xamarin.Forms;
using Xunit;
using static TriMobile.Tests.Phone;

namespace TriMobile.Tests
{
    /// <summary>
    /// One test a job, through the app as MainActivity starts it, against the web service replacement.
    /// </summary>
    [Collection("App")]
    public class JobTests
    {
        /// <summary>
        /// The server answers with this text for a device linked to no office, and the Assignment
        /// page then shows it as its status.
        /// </summary>
        private const string NotLinked = "Устройство не привязано ни к одному офису";
        private readonly Server _server;

        public JobTests(Server server)
        {
            _server = server;
        }

        /// <summary>
        /// Shows the Settings page, whose view model sets CurrentOffice again and so reloads the
        /// assignments: the start's own reload is lost when the offices answer before the Assignment
        /// page is built, as a server on this machine may.
        /// </summary>
        private Phone LinkedPhone(params string[] qrGuids)
        {
            var phone = new Phone(_server, null, qrGuids);
            phone.ShowSettings();
            return phone;
        }

        private static View Service(Phone phone, string name)
        {
            // Finds the first assignment that has a service with this name and taps its row only
            // when it is closed, because a tap on an open row closes it. It then taps the service
            // row, which opens the service, and returns that row.
            var assignment = Rows(phone.List<AssignmentView>()).First(r => ((AssignmentInfo)r.BindingContext).Services.Any(s => s.ServiceName == name));
            if (!((AssignmentInfo)assignment.BindingContext).IsExpanded) Tap(assignment);
            var service = Rows(Find<ListView>(assignment)).Single(r => ((AssignmentServiceUsageInfo)r.BindingContext).ServiceName == name);
            Tap(service);
            return service;
        }

        [Fact]
        public void Start_ShowsAssignmentPageTheServersReasonOnPanAndTheLinkedOffices()
        {
            // An unlinked phone: after a pan, the Assignment page's status becomes the server's
            // NotLinked answer.
            var phone = new Phone();
            Assert.IsType<MainPage>(phone.Page);
            Assert.Same(MainViewModel.Instance, phone.Main);
            Assert.Equal(VisiblePages.Assignment, phone.Main.VisiblePage);
            Assert.Equal(phone.DeviceId, DependencyService.Get<IDataStore>().DeviceId);
            phone.Pan();
            WaitFor(() => phone.Assignments.Status == NotLinked);

            // Linked by both QrA and QrB, the phone lists both offices on the Settings page, in
            // that order.
            var linked = new Phone(_server, null, Server.QrA, Server.QrB);
            Assert.Equal(new[] { "Офис А", "Офис Б" }, linked.ShowSettings().Offices.Select(o => o.Name));
        }

        [Fact]
        public void ScanningAnOfficesQrCode_LinksThePhone()
        {
            var phone = new Phone(cameraImage: QrImage(Server.QrA));
            phone.ShowSettings();
            var settings = Find<SettingsView>(phone.Page);
            Click(settings, "Сканировать QR-код офиса");
            WaitFor(() => phone.Settings.Offices.Count == 1);
            Assert.Equal("Офис А", phone.Settings.Offices.Single().Name);
            // Asked directly for this device's offices, the server confirms that the link was
            // stored there and not only in the app.
            Assert.Equal("Офис А", _server.Get<OfficeInfo>(phone.DeviceId, ActionTypes.GetActiveSites).Single().Name);

            // Each scan reads its picture through TRIMOBILE_CAMERA_IMAGE, so changing the variable
            // changes what the next scan sees; a code for a random GUID matches no office and
            // gives the server's unknown-QR error.
            Environment.SetEnvironmentVariable("TRIMOBILE_CAMERA_IMAGE", QrImage(Guid.NewGuid().ToString()));
            Click(settings, "Сканировать QR-код офиса");
            WaitFor(() => phone.Settings.LastError == "Неизвестный QR-код");

            // With no picture the scan answers null, as a cancelled scan does. The fixed
            // four-second wait then checks that nothing was added, either in the app or on the
            // server.
            Environment.SetEnvironmentVariable("TRIMOBILE_CAMERA_IMAGE", null);
            Click(settings, "Сканировать QR-код офиса");
            Thread.Sleep(4000);
            Assert.Single(phone.Settings.Offices);
            Assert.Single(_server.Get<OfficeInfo>(phone.DeviceId, ActionTypes.GetActiveSites));
        }

        [Fact]
        public void OfficesPullToRefresh_ReadsTheLinkedOfficesAgain()
        {
            var phone = LinkedPhone(Server.QrA);
            // Links a second office on the server only, so only the pull-to-refresh can make it
            // appear.
            _server.Client.Auth(Server.QrB, phone.DeviceId, "test");
            Refresh(phone.List<SettingsView>());
            WaitFor(() => phone.Settings.Offices.Count == 2);
            Assert.Equal(2, Rows(phone.List<SettingsView>()).Count);
        }

        [Fact]
        public void ChoosingTheDefaultOffice_MakesItCurrentAndReloadsAssignments()
        {
            var phone = LinkedPhone(Server.QrA, Server.QrB);
            // LinkedPhone has already loaded the assignments; a different first item after the
            // change shows that the list was loaded again.
            var loaded = phone.Assignments.Assignments.First();
            var rowB = Rows(phone.List<SettingsView>()).Single(r => ((OfficeInfo)r.BindingContext).Name == "Офис Б");
            Click(rowB, "По умолчанию");
            Assert.Equal(new[] { false, true }, phone.Settings.Offices.Select(o => o.IsDefault));
            Assert.Same(rowB.BindingContext, phone.Main.CurrentOffice);
            WaitFor(() => phone.Assignments.Assignments.FirstOrDefault() is AssignmentInfo a && a != loaded);
            // Leaving Settings and reopening it checks that the new default is kept.
            Click(phone.Page, "Заказ-наряды");
            Assert.Equal(new[] { false, true }, phone.ShowSettings().Offices.Select(o => o.IsDefault));
        }

        [Fact]
        public void UnlinkingAnOffice_AsksThenRemovesItFromTheList()
        {
            var phone = LinkedPhone(Server.QrA);
            // Removing first asks for confirmation in a message box that names the office in
            // quotes. Tapping the Grid that carries a tap recognizer dismisses the box and removes
            // nothing.
            Click(Rows(phone.List<SettingsView>()).Single(), "Удалить");
            Assert.Contains("\"Офис А\"", phone.Main.MessageBoxViewModel.Message);
            var layer = Find<Grid>(phone.Page, g => g.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            Assert.True(layer.IsVisible);
            Tap(layer);
            Assert.False(layer.IsVisible);
            Assert.Single(phone.Settings.Offices);

            Click(Rows(phone.List<SettingsView>()).Single(), "Удалить");
            // Setting the slider's value to 1 confirms the removal; the list then empties and the
            // layer hides again.
            Find<Slider>(phone.Page).Value = 1;
            WaitFor(() => phone.Settings.Offices.Count == 0);
            Assert.False(layer.IsVisible);
        }

        [Fact]
        public void AssignmentsList_LoadsRefreshesAndReloadsAnEmptyListOnPan()
        {
            var phone = new Phone();
            // The link exists only on the server, so it is the Pan that loads the assignments.
            _server.Client.Auth(Server.QrA, phone.DeviceId, "test");
            phone.Pan();
            WaitFor(() => phone.Assignments.Assignments.Count == 2);
            Assert.Equal(new[] { "ЗН-1", "ЗН-2" }, Rows(phone.List<AssignmentView>()).Select(r => ((AssignmentInfo)r.BindingContext).Number));
            Assert.Equal(new[] { "Замена масла", "Диагностика" }, phone.Assignments.Assignments[0].Services.Select(s => s.ServiceName));
            Assert.Equal("", phone.Assignments.Status);

            var loaded = phone.Assignments.Assignments[0];
            Refresh(phone.List<AssignmentView>());
            WaitFor(() => phone.Assignments.Assignments.FirstOrDefault() is AssignmentInfo a && a != loaded);

            // QrB's office has no assignments, so a refresh ends with the empty-list status.
            var emptyOffice = new Phone(_server, null, Server.QrB);
            Refresh(emptyOffice.List<AssignmentView>());
            WaitFor(() => emptyOffice.Assignments.Status == "Текущих заказ-нарядов нет");

            // An assignment without services, listed first, while a service of another one is open.
            var mixed = LinkedPhone(Server.QrC, Server.QrA);
            // Index 1 is ЗН-1 because ЗН-3 from QrC comes first; after the refresh, the new ЗН-1
            // object must still have its first service open.
            var shown = mixed.Assignments.Assignments[1];
            Service(mixed, "Замена масла");
            Refresh(mixed.List<AssignmentView>());
            WaitFor(() => mixed.Assignments.Assignments.ElementAtOrDefault(1) is AssignmentInfo a && a != shown && a.Services[0].IsExpanded);
            Assert.Equal(new[] { "ЗН-3", "ЗН-1", "ЗН-2" }, mixed.Assignments.Assignments.Select(a => a.Number));
        }

        [Fact]
        public void Expanding_OpensOneAssignmentAndOneServiceInsideIt()
        {
            var phone = LinkedPhone(Server.QrA);
            var rows = Rows(phone.List<AssignmentView>());
            var assignments = phone.Assignments.Assignments;
            // Opening an assignment closes the one opened before it, so at most one is expanded.
            Tap(rows[0]);
            Tap(rows[1]);
            Assert.Equal(new[] { false, true }, assignments.Select(a => a.IsExpanded));
            Tap(rows[1]);
            // With rows[0] closed, tapping one of its services opens nothing.
            var services = Rows(Find<ListView>(rows[0]));
            Tap(services[0]);
            Assert.False(assignments[0].Services[0].IsExpanded);

            Tap(rows[0]);
            Tap(services[0]);
            // Inside an open assignment, opening one service closes the other.
            Tap(services[1]);
            Assert.Equal(new[] { false, true }, assignments[0].Services.Select(s => s.IsExpanded));
        }

        [Fact]
        public void StartingAService_SendsProcessing()
        {
            var phone = LinkedPhone(Server.QrA);
            var loaded = phone.Assignments.Assignments[0];
            // Start stores Processing on the server, and the app reloads its list, whose new first
            // assignment shows the same state.
            Click(Service(phone, "Замена масла"), "Старт");
            WaitFor(() => phone.Assignments.Assignments.FirstOrDefault() is AssignmentInfo a && a != loaded);
            Assert.Equal(AssignmentServiceUsageState.Processing, _server.StateOf(phone.DeviceId, "Замена масла"));
            Assert.Equal(AssignmentServiceUsageState.Processing, phone.Assignments.Assignments[0].Services[0].State);
        }

        [Fact]
        public void StoppingAService_SendsExecuted()
        {
            var phone = LinkedPhone(Server.QrA);
            Click(Service(phone, "Диагностика"), "Стоп");
            WaitFor(() => _server.StateOf(phone.DeviceId, "Диагностика") == AssignmentServiceUsageState.Executed);
        }

        [Fact]
        public void PausingAService_MarksTheRequestThenSendsTheChosenReason()
        {
            var phone = LinkedPhone(Server.QrA);
            var service = Service(phone, "Шиномонтаж");
            var usage = (AssignmentServiceUsageInfo)service.BindingContext;
            // A pause only marks the request in the app and leaves the server at Scheduled.
            // Choosing a reason such as "Перекур" sends SmokeBreakWaiting and clears the mark.
            Click(service, "Пауза");
            Assert.True(usage.IsPauseRequested);
            Assert.Equal(AssignmentServiceUsageState.Scheduled, _server.StateOf(phone.DeviceId, "Шиномонтаж"));
            Click(service, "Перекур");
            Assert.False(usage.IsPauseRequested);
            WaitFor(() => _server.StateOf(phone.DeviceId, "Шиномонтаж") == AssignmentServiceUsageState.SmokeBreakWaiting);
        }

        [Fact]
        public void MenuButtons_ShowTheirPage()
        {
            var phone = new Phone();
            foreach (var (button, page) in new[] { ("Механик", typeof(ActionView)), ("Настройки", typeof(SettingsView)), ("Заказ-наряды", typeof(AssignmentView)) })
            {
                Click(phone.Page, button);
                // SettingsView counts whenever it is in the tree, while ActionView and
                // AssignmentView count only when visible, so after each button exactly the
                // matching page must be present.
                Assert.Equal(new[] { page }, All<ContentView>(phone.Page).Where(v => v is SettingsView || v.IsVisible && (v is ActionView || v is AssignmentView)).Select(v => v.GetType()));
            }
        }

        [Fact]
        public void MechanicScan_PutsTheScannedTextIntoLinkPrompt()
        {
            // The mechanic's scan puts the decoded text, here the plain string LINK-1, into
            // LinkPrompt.
            var phone = new Phone(cameraImage: QrImage("LINK-1"));
            Click(Find<ActionView>(phone.Page), "Сканировать");
            WaitFor(() => phone.Main.LinkPrompt == "LINK-1");
        }

        [Fact]
        public void SettingsAction_NamesTheActionAndTheDevice()
        {
            var phone = new Phone();
            phone.ShowSettings();
            Click(Find<SettingsView>(phone.Page), "Действие");
            // The first press names the action "Действие 1" and joins the device's id to it with
            // "; ".
            Assert.Equal("Действие 1; " + phone.DeviceId, phone.Settings.ActionName);
        }
    }
}
