/*
 * Describes a box and its scale, and lets a tap on an online box open that box's operator view.
 */
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Cirrious.CrossCore;

namespace Shared
{
    public class SmartBox
    {
        public long id { get; set; }
        public bool online { get; set; }
        public Scale scale { get; set; }
        public string description { get; set; }

        /// <summary>
        /// Each get builds a new command and the setter discards values. On execution an offline
        /// box does nothing, while an online one navigates to OperatorBoxViewModel with the id
        /// passed as the "boxId" parameter string.
        /// </summary>
        public IMvxCommand BoxClicked
        {
            set { }
            get
            {
                return new MvxCommand(() =>
                {
                    if (online)
                    {
                        var dispatcher = Mvx.Resolve<IMvxViewDispatcher>();
                        var request = MvxViewModelRequest<OperatorBoxViewModel>.GetDefaultRequest();
                        request.ParameterValues = new Dictionary<string, string>();
                        request.ParameterValues.Add("boxId", id.ToString());
                        dispatcher.ShowViewModel(request);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Weight readings and limits of a box's scale.
    /// </summary>
    public class Scale
    {
        public long id { get; set; }
        public double lastWeight { get; set; }
        public double maxWeight { get; set; }
        public double minWeight { get; set; }
        public double error { get; set; }
    }
}
