/*
 * Confirmation box model: ShowMessage builds a new instance with the message and callbacks,
 * installs it on the main view model and shows it. Accept or cancel hides the box, then runs the
 * matching callback.
 */
using System;
using System.Runtime.CompilerServices;
using TriMobile.Common;

namespace TriMobile.ViewModels
{
    public class MessageBoxViewModel: ObservableObject
    {
        public MessageBoxViewModel()
        {
            AcceptCommand = new SimpleCommand(AcceptMethod);
            CancelCommand = new SimpleCommand(CancelMethod);
        }

        Action _acceptAction;
        Action _cancelAction;
        public static void ShowMessage(string message, Action acceptAction, Action cancelAction = null)
        {
            // Each call replaces the previous box, so that box's pending callbacks are dropped
            // without running.
            MessageBoxViewModel mbvm = new MessageBoxViewModel() {Message = message, _acceptAction = acceptAction, _cancelAction = cancelAction};
            MainViewModel.Instance.MessageBoxViewModel = mbvm;
            mbvm.IsMessageBoxDisplayed = true;

        }


        public string Message
        {
            get => GetVal<string>();
            set => SetVal(value);
        }

        public SimpleCommand AcceptCommand { get; set; }
        public SimpleCommand CancelCommand { get; set; }

        public bool IsMessageBoxDisplayed
        {
            get => GetVal<bool>();
            set => SetVal(value);
        }


        private void AcceptMethod(object obj)
        {
            IsMessageBoxDisplayed = false;
            // ShowMessage must get a non-null accept action, since it is called here without a
            // null check.
            _acceptAction(); // Метод поставляется классом - потребителем messageBox. Если вдуг потребуется обработка
                                //исключений, то действия со стороны messageBox'a сделать в методе Invoke (вызвать через Action Delegate)
        }

        private void CancelMethod(object obj)
        {
            IsMessageBoxDisplayed = false;
            // The cancel action is optional; with none, cancelling only hides the box.
            _cancelAction?.Invoke();   //Равносильно условию    if (_cancelAction!=null)   _cancelAction();
        }
    }
}
