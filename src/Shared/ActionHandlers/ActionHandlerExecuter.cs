/*
 * Runs an action handler, awaits its outcome string and passes it to an optional callback; it also
 * exposes view-model navigation.
 */
using System;

using Cirrious.MvvmCross.ViewModels;
namespace Shared
{
    public class ActionHandlerExecuter : MvxNavigatingObject
    {
    
        public async void ExecuteAsync(IActionHandlerBase commandHandler, Action<string> callback = null)
        {
            var outCome = await commandHandler.ExecuteAsync();
            // With no callback, the outcome is discarded.
            callback?.Invoke(outCome);

        }

        public void SmartShowViewModel<TViewModel>() where TViewModel : IMvxViewModel
        {
            ShowViewModel<TViewModel>();
        }

    }
}
