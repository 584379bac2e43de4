/*
 * Registers the MvvmCross WebBrowser plugin loader as a bootstrap action.
 */
using Cirrious.CrossCore.Plugins;

namespace com.mivalin.android.core.Bootstrap
{
    public class WebBrowserPluginBootstrap
        : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.WebBrowser.PluginLoader>
    {
    }
}
