/*
 * Root view model: its constructor builds commands and device info, hands the device id and web
 * resource to the data store, selects the assignment page, publishes itself as the static
 * Instance, then creates a SettingsViewModel that loads the offices. Setting CurrentOffice raises
 * the CurrentOfficeChanged delegate, and panning the page raises MainPagePanned, so other view
 * models hook in through Instance. The data store and web resource are fetched from
 * DependencyService on each read.
 */
using TriMobile.Common;
using TriMobile.Interfaces;
using TriMobile.Models;
using Ralnevio.Interfaces.WebInterfaces;
using System;
using Xamarin.Forms;

namespace TriMobile.ViewModels
{
    public class MainViewModel : ObservableObject
    {
        /// <summary>
        /// A single delegate field, not an event: assigning to it replaces any earlier subscriber.
        /// </summary>
        public Action CurrentOfficeChanged;
        public MainViewModel()
        {
            ScanCommand = new SimpleCommand(ScanMethodAsync);
            ChangeModeCommand = new SimpleCommand<VisiblePages>(ChangeModeMethod);
            TapCommand = new SimpleCommand(TapMethod);
            DeviceInfo = new DeviceInfo();

            DataStore.DeviceId = this.DeviceInfo.DeviceId;
            DataStore.MobileWebResource = this.MobileWebResource;
            VisiblePage = VisiblePages.Assignment;
            // Instance must be set before the SettingsViewModel below is built, since its
            // constructor reads MainViewModel.Instance.
            Instance = this;

            new SettingsViewModel(); // Делаем инициализацию только для того, чтобы начать общую 
                                     // иницилизацию данных

        }

        public static MainViewModel Instance { get; private set; }




        public VisiblePages VisiblePage
        {
            get => GetVal<VisiblePages>();
            set => SetVal(value);
        }

        public IDataStore DataStore
        {
            get => DependencyService.Get<IDataStore>()
                ;
        }

        public IMobileWebResource MobileWebResource
        {
            get =>
                DependencyService.Get<IMobileWebResource>();
        }


        public MessageBoxViewModel MessageBoxViewModel
        {
            get => GetVal<MessageBoxViewModel>();
            set => SetVal(value);
        }

        public DeviceInfo DeviceInfo { get; }

        public string LinkPrompt
        {
            get => GetVal<string>();
            set => SetVal(value);
        }

        public SimpleCommand ScanCommand { get; set; }
        public SimpleCommand<VisiblePages> ChangeModeCommand { get; set; }
        public SimpleCommand TapCommand { get; set; }

        private async void ScanMethodAsync(object obj)
        {
            LinkPrompt = "Button pressed";
            var scanner = DependencyService.Get<IQrCodeScanningService>();
            // LinkPrompt shows a placeholder first, then is replaced by whatever the scanner
            // returns when the scan finishes.
            LinkPrompt = await scanner.ScanAsync();
            

        }

        public bool IsAuthorized => DeviceInfo.IsAuthorized;


        public OfficeInfo CurrentOffice
        {
            get => GetVal<OfficeInfo>();
            set
            {
                SetVal(value);
                // Invoked on every set, even when the value has not changed.
                CurrentOfficeChanged?.Invoke();
            }
        }


        private void ChangeModeMethod(VisiblePages mode)
        {
            VisiblePage = mode;
        }

        private void TapMethod(object obj)
        {
            // A tap anywhere closes an open message box as a cancel, running its cancel action.
            if (MessageBoxViewModel?.IsMessageBoxDisplayed == true)
            {
                MessageBoxViewModel.CancelCommand.Execute(null);
            }
        }

        public Action MainPagePanned { get; set; }

        public void RefreshCurrentPageIfCollectionIsEmpty()
        {
            MainPagePanned?.Invoke();
        }

    }
}
