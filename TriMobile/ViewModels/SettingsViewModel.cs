using Ralnevio.Interfaces.WebInterfaces;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TriMobile.Common;
using TriMobile.Common.ExtensionMethods;
using TriMobile.Interfaces;
using TriMobile.Models;
using Xamarin.Forms;

namespace TriMobile.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        private readonly IDataStore _dataStore;
        private readonly IMobileWebResource _mobileWebResource;
        /// <summary>
        /// Static, so only the first SettingsViewModel forces a refresh from the server; later ones
        /// read cached data.
        /// </summary>
        private static bool _isJustStarted = true; //Только для первого запуска, чтобы не обновлять каждый раз, когда меняем вкладку
        /// <summary>
        /// Static, so a new instance detaches the handler of the instance built before it.
        /// </summary>
        private static Action _refreshIfEmptyHandler;

        public ObservableCollection<OfficeInfo> Offices { get; } = new ObservableCollection<OfficeInfo>();

        public string LastError
        {
            get => GetVal<string>();
            set => SetVal(value);
        }

        public SimpleCommand ScanCommand { get; set; } //Попробуем реализовать через навигацию по ссылке QR компонента
        public SimpleCommand<string> ActionCommand { get; set; } //Попробуем реализовать через навигацию по ссылке QR компонента
        public SimpleCommand LoadOfficesCommand { get; set; } 
        public SimpleCommand<object> DeleteOfficeCommand { get; set; }
        public SimpleCommand<object> DefaultOfficeChangedCommand { get; set; }  

        public string ActionName
        {
            get => GetVal<string>();
            set => SetVal(value);
        }

        public bool IsRefreshing
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }

        public SettingsViewModel()
        {
            ScanCommand = new SimpleCommand(ScanMethodAsync);
            ActionCommand = new SimpleCommand<string>(ActionMethod);
            LoadOfficesCommand = new SimpleCommand(async (_) => { await LoadOfficesMethodAsync(null); });
            DeleteOfficeCommand = new SimpleCommand<object>(DeleteOfficeMethod);
            DefaultOfficeChangedCommand = new SimpleCommand<object>(DefaultOfficeChangedMethod);
            _dataStore = MainViewModel.Instance.DataStore;
            _mobileWebResource = MainViewModel.Instance.MobileWebResource;
            // Removing the previous instance's handler first keeps only the newest instance subscribed.
            MainViewModel.Instance.MainPagePanned -= _refreshIfEmptyHandler;
            _refreshIfEmptyHandler = RefreshIfEmptyMethod;
            MainViewModel.Instance.MainPagePanned += _refreshIfEmptyHandler;
            LoadOfficesMethodAsync(_isJustStarted);
            _isJustStarted = false;
        }


        private async void ScanMethodAsync(object obj)
        {
            
            LastError = "Для привязки мобильного телефона к офису организации необходимо отсканировать QR-код, полученный Трицепсом";
            // Three seconds pass with the hint text shown before the scanner opens.
            await Task.Delay(3000);  //Задержка, чтобы кнопку сканирования отобразить

            var scanner = DependencyService.Get<IQrCodeScanningService>();
            string qrGuid = await scanner.ScanAsync();

            //При отмене - присылает null, если 0 - разрежаем запросы по телефону, чтобы не было переключений
            if (qrGuid.IsNullOrEmpty()) return; //Что-то пошло не так - выходим

            var auth = await Task.Run(()=>
            {
                // A failed call is answered as an error, as the web service answers one.
                try
                {
                    return _mobileWebResource.Auth(qrGuid, this._dataStore.DeviceId,
                        MainViewModel.Instance.DeviceInfo.DeviceName);
                }
                catch (Exception ex)
                {
                    return WebConstants.ErrorPrefix + ex.Message;
                }
            });
            await LoadOfficesMethodAsync(true);
            // Only responses starting with the error prefix are shown, minus the prefix; success
            // or null clears the message. Set after the reload, which clears it first.
            LastError = auth?.StartsWith(WebConstants.ErrorPrefix) == true ? auth.Replace(WebConstants.ErrorPrefix, "") : "";


        }

        private async Task LoadOfficesMethodAsync(object obj)
        {
            if (IsRefreshing) return;

            IsRefreshing = true;
            
            try
            {
                bool needToRefresh = (obj == null || (bool)obj);

                if (needToRefresh)
                {
                    LastError = "";
                }

                var list = await _dataStore.GetItemsAsync<OfficeInfo>(needToRefresh);
 
                Offices.Clear();
                foreach (var of in list)
                {
                    Offices.Add(of);
                }
                // CurrentOffice is reset to the default office, or null if none, and its setter
                // reloads assignments.
                MainViewModel.Instance.CurrentOffice = Offices.FirstOrDefault(o => o.IsDefault);
            }
            catch (Exception ex)
            {
                // задача завершилась ошибкой 
                LastError = (_dataStore.LastError.IsNullOrEmpty() ? ex.Message : _dataStore.LastError).Replace(WebConstants.ErrorPrefix, "");
                
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private void RefreshIfEmptyMethod()
        {
            if (!Offices.Any())
            {
                LoadOfficesMethodAsync(true);
            };
        }

        private void DeleteOfficeMethod(object obj)
        {
            OfficeInfo office = (OfficeInfo) obj;
            MessageBoxViewModel.ShowMessage(
                $"Для подтверждения удаления связи с офисом \"{office.Name}\" проведите слайдер вправо",

                acceptAction: async () =>
                {
                    // The office may be gone by the time the slider confirms, for example after a
                    // reload in between.
                    if (Offices.Contains(office))
                    {
                        await _dataStore.DeleteItemAsync<OfficeInfo>(office.Guid.ToString());
                        await LoadOfficesMethodAsync(false);
                    }

                } // При отмене - делать ничего не нужно, т.к. этот метод вызывается только в случае,
                  // если ползунок Toggle в положении true, и сохранять его состояние после отмены не нужно:
                  // при отмене ползунок остается в положении true, а потом программа форсирует его в false, 
                  // однако событие на обработку ползунка возникает только при переходе положения ползунка из false в true,
            );
        }

        private void DefaultOfficeChangedMethod(object obj)
        {
            MainViewModel.Instance.CurrentOffice = (OfficeInfo) obj;
            Offices.ForEach(o => 
            {
                // Exactly one office ends up default: the one chosen, compared with Equals.
                o.IsDefault = o.Equals(MainViewModel.Instance.CurrentOffice);
                }
            );
        }

        private void ActionMethod(string  obj)
        {
            ActionName = "Действие " + obj + "; " + MainViewModel.Instance.DeviceInfo.DeviceId;
        }
    }
}
