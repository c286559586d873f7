using Ralnevio.Interfaces.WebInterfaces;
using Ralnevio.Interfaces.WebInterfaces.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using TriMobile.Common;
using TriMobile.Common.ExtensionMethods;
using TriMobile.Interfaces;
using TriMobile.Models;
using Xamarin.Forms;

namespace TriMobile.ViewModels
{
    public class AssignmentViewModel : ViewModelBase
    {
        private IDataStore _dataStore;
        private IMobileWebResource _mobileWebResource;

        public ObservableCollection<AssignmentInfo> Assignments { get; } = new ObservableCollection<AssignmentInfo>();
        /// <summary>
        /// Static, so every AssignmentViewModel instance shares one timer; with AutoReset off it
        /// fires once per Start call.
        /// </summary>
        static readonly Timer _refreshTimer = new Timer(60 * 1000) { AutoReset = false }; //Минута автообновления
        /// <summary>
        /// Static, so the expanded service is remembered across instances and reloads.
        /// </summary>
        static IAssignmentServiceUsageInfo _lastExpandedAsuInfo;
        /// <summary>
        /// Static, so a new instance detaches the handlers of the instance built before it.
        /// </summary>
        static Action _refreshIfEmptyHandler;
        static ElapsedEventHandler _refreshTimerHandler;
 
        public AssignmentViewModel()
        {
            ExpandAssignmentCommand = new SimpleCommand(ExpandAssignmentMethod);
            ExpandServiceCommand = new SimpleCommand(ExpandServiceMethod);
            StartServiceCommand = new SimpleCommand(StartServiceMethod);
            StopServiceCommand = new SimpleCommand(StopServiceMethod);
            PauseServiceCommand = new SimpleCommand<object>(PauseServiceMethod);
            LoadAssignmentsCommand = new SimpleCommand(async (_) => { await LoadAssignmentsMethodAsync(null); });


            // Removing the previous instance's handler before adding this one's keeps only the
            // newest instance subscribed.
            MainViewModel.Instance.MainPagePanned -= _refreshIfEmptyHandler;
            _refreshIfEmptyHandler = RefreshIfEmptyMethod;
            MainViewModel.Instance.MainPagePanned += _refreshIfEmptyHandler;

            _dataStore = MainViewModel.Instance.DataStore;
            _mobileWebResource = MainViewModel.Instance.MobileWebResource;
            // Assignment replaces any earlier handler, so only the most recently built instance
            // reloads on an office change.
            MainViewModel.Instance.CurrentOfficeChanged = (() => { LoadAssignmentsMethodAsync(true); }); // Загружаем данные по обновлению офиса

            LoadAssignmentsMethodAsync(false); // Загружаем без анимации обновления
            // The timer is static too: the previous instance's handler is replaced by this one's.
            // Elapsed comes on a pool thread, so the handler runs on the UI thread.
            _refreshTimer.Elapsed -= _refreshTimerHandler;
            _refreshTimerHandler = (s, e) => Device.BeginInvokeOnMainThread(() => _refreshTimer_Elapsed(s, e));
            _refreshTimer.Elapsed += _refreshTimerHandler;
            if (!_refreshTimer.Enabled)
            {
                _refreshTimer.Start();                                      // Запускаем таймер однократно (второй раз - по окончании обновления)
            }
        }

        private void _refreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // While any service has a pause request pending, the reload is skipped and the timer
            // is started again, so auto refresh goes on a minute later.
            if (!Assignments
                .SelectMany(ass => ass.Services)
                .Any(asu => asu.IsPauseRequested))
            {
                LoadAssignmentsMethodAsync(true);
            }
            else
            {
                _refreshTimer.Start();
            }
        }

        private async Task LoadAssignmentsMethodAsync(object obj)
        {
            // A load already in progress makes this call return at once, so overlapping requests
            // from the timer, pan and commands collapse into one.
            if (IsRefreshing) return;

            IsRefreshing = true;

            //Для правильной обработки закрывания и открывания элементов устанавливаем флаг на развертывание последней
            // раскрытой сущности
            _lastExpandedAsuInfo = Assignments.SelectMany(ass => ass.Services).FirstOrDefault(asu => asu.IsExpanded);

            try
            {
                // Null (the pull-to-refresh command) counts as true; false reads cached data
                // without restarting the timer.
                bool needToRefresh = (obj == null || (bool)obj);

                if (needToRefresh)
                {
                    Status = Assignments.Any() ? "" : "Получаем текущие заказ-наряды...";
                    _refreshTimer.Stop();
                    // Stop then Start restarts the one-minute interval, so the next automatic
                    // refresh comes a full minute after this one.
                    _refreshTimer.Start(); //Сбрасываем шторка быстрого обновления 

                }

                var list = await _dataStore.GetItemsAsync<AssignmentInfo>(needToRefresh);

                Assignments.Clear();
                foreach (var item in list)
                {
                    Assignments.Add(item);
                    if (_lastExpandedAsuInfo != null)
                    {
                        // Matched by Uuid, since the reloaded items are new objects and reference
                        // equality would never match.
                        var expandedService = item.Services.FirstOrDefault(asu => asu.Uuid == _lastExpandedAsuInfo.Uuid);
                        if (expandedService != null)
                        {
                            item.IsExpanded = true;
                            expandedService.IsExpanded = true;
                        }
                    }

                }
                if (!_dataStore.LastError.IsNullOrEmpty())
                {
                    // An error from the data store overrides the empty-list message; the list
                    // loaded before it is still shown.
                    Status = _dataStore.LastError.Replace(WebConstants.ErrorPrefix, "");
                    return;
                }
                Status = Assignments.Any() ? "" : "Текущих заказ-нарядов нет";
            }
            catch (Exception ex)
            {
                // задача завершилась ошибкой 
                Status = (_dataStore.LastError.IsNullOrEmpty() ? ex.Message : _dataStore.LastError).Replace(WebConstants.ErrorPrefix, "");

            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private void RefreshIfEmptyMethod()
        {
            if (!Assignments.Any())
            {
                LoadAssignmentsMethodAsync(true);
            }
        }

        public string Status
        {
            get => GetVal<string>();
            set => SetVal(value);
        }

        public bool IsRefreshing
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }

        public SimpleCommand ExpandAssignmentCommand { get; set; }
        public SimpleCommand ExpandServiceCommand { get; set; }
        public SimpleCommand StartServiceCommand { get; set; }
        public SimpleCommand StopServiceCommand { get; set; }
        public SimpleCommand<object> PauseServiceCommand { get; set; }
        public SimpleCommand LoadAssignmentsCommand { get; set; }

        private void ExpandAssignmentMethod(object obj)
        {
            AssignmentInfo assignmentInfo = (AssignmentInfo)obj;
            assignmentInfo.IsExpanded = !assignmentInfo.IsExpanded;
            //Закрываем остальные элементы
            Assignments.ForEach(a => { if (a != assignmentInfo) a.IsExpanded = false; });


        }

        private void ExpandServiceMethod(object obj)
        {
            // Services can be expanded only while some assignment is open.
            if (Assignments.FirstOrDefault(a => a.IsExpanded) == null) return;
           
            foreach (var s in Assignments.SelectMany(ass => ass.Services))
            {
                // Exactly one service ends up expanded: the one passed in, or none if it is not in
                // the list.
                s.IsExpanded = ((object)s == obj);
                
            }
        }

        private void StartServiceMethod(object obj)
        {
            AssignmentServiceUsageInfo asuInfo = (AssignmentServiceUsageInfo)obj;

            asuInfo.State = AssignmentServiceUsageState.Processing;
            SetNewStateOnSite(asuInfo);
        }

        private void StopServiceMethod(object obj)
        {
            AssignmentServiceUsageInfo asuInfo = (AssignmentServiceUsageInfo)obj;
            asuInfo.State = AssignmentServiceUsageState.Executed;
            // Finishing clears any pending pause so the timer refresh is not blocked by a
            // completed service.
            asuInfo.IsPauseRequested = false;
            SetNewStateOnSite(asuInfo);
        }


        private void PauseServiceMethod(object obj)
        {
            // A service object only toggles the pending pause flag locally; nothing is sent to the
            // server here.
            if (obj is AssignmentServiceUsageInfo asuInfo)   // Служит для обработки запроса пауз до получения состояния
            {
                asuInfo.IsPauseRequested = !asuInfo.IsPauseRequested;

                return;
                // Далее, в таймере обноваления мобильная служба проверит, что есть такой AsuInfo и запросит его текущее 
                // состояние с сайта. Если все правильно, мобильная служба при запросах с сайта будет возвращать State = FreePause                                           
            }

            // A state value applies to the service that is expanded inside the expanded
            // assignment; with none expanded it is ignored.
            if (obj is AssignmentServiceUsageState state)
            {
                AssignmentServiceUsageInfo expandedAsuInfo = (AssignmentServiceUsageInfo) Assignments.FirstOrDefault(a => a.IsExpanded)?.AssignmentServicesUsages.FirstOrDefault(a => a.IsExpanded);
                if (expandedAsuInfo == null) return;
                expandedAsuInfo.State = state;
                // Cleared before sending so that SetNewStateOnSite forces a reload afterwards.
                expandedAsuInfo.IsPauseRequested = false;  // Критически важно, чтобы не попал сюда на обработку попрока состояния, иначе
                                                                 // поймаем асинхронную гонку, т.к. на асинхрон. обработку - SetNewStateOnSite(asuInfo) нет задержки
                SetNewStateOnSite(expandedAsuInfo);
            }

        }


        // ============= Сетевые методы =====================================================


        private async void SetNewStateOnSite(IAssignmentServiceUsageInfo asuInfo)
        {
            // The web calls are synchronous, so they run on a worker thread to keep the UI
            // responsive; the Status and the reload go back to the UI thread.
            await Task.Run(() =>
            {
                try
                {

                    String requestId = _mobileWebResource.EnqueueMobileRequest(
                        _dataStore.DeviceId, //                                                   - Идентификатор устройства
                        ActionTypes.SetAssignmentUsageState.ToString(),     //           - Действие
                        asuInfo.GetSerializedString());       // - Параметры 

                    // Waits for the server's answer to the queued request before the list is
                    // reloaded.
                    _mobileWebResource.GetActionResponseToMobile(_dataStore.DeviceId, requestId);

                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() => Status = "Ошибка: " + ex.Message);
                }

                // Read after the request, so a pause toggled meanwhile also suppresses the reload.
                if (!((AssignmentServiceUsageInfo)asuInfo).IsPauseRequested)
                {
                    Device.BeginInvokeOnMainThread(() => LoadAssignmentsMethodAsync(true));           // Форсируем быстрое обновление данных - только если не обновление данных после запроса паузы
                }

            });



        }


    }
}
