/*
 * A bar that can be shown or hidden, with an OnFinish event.
 */
using System;

namespace com.mivalin.devices.api
{
    public interface INavigationBar
    {
        EventHandler OnFinish { get; set; }
        void Show();
        void Hide();
    }
}
