/*
 * Subclasses ServerAsyncLoader without adding any members; its empty parameterless constructor
 * only runs the base constructor.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Shared.MivaLin.Model;
using Cirrious.MvvmCross.Plugins.Messenger;
using com.mivalin.devices.api;
using Cirrious.MvvmCross.ViewModels;


namespace Shared
{
    public class DemoServerAsyncLoader : ServerAsyncLoader
    {
        
        public DemoServerAsyncLoader()
        {

        }
    }
}
