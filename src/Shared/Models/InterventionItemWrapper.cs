/*
 * Wraps one intervention result for a bound list row and pairs it with the owning
 * OperatorInterventionViewModel, so tapping a row can approve that result there. The read-only
 * properties pass the order id, message and items straight through from the wrapped result.
 */
using Cirrious.MvvmCross.ViewModels;
using System.Collections.Generic;

namespace Shared
{
    public class InterventionItemWrapper
    {
        OperatorInterventionViewModel viewModel; 
        public AbstractInterventionResult interventionResult { get; private set; }
        
        public InterventionItemWrapper(AbstractInterventionResult interventionResult, OperatorInterventionViewModel viewModel)
        {
            this.interventionResult = interventionResult;
            this.viewModel = viewModel;
        }

        public IMvxCommand InterventionSelectedCommand
        {
            get
            {
                // Each read builds a new command. Running it approves this wrapper's own result on
                // the view model, whatever parameter the binding passes.
                return new MvxCommand<InterventionItemWrapper>((result) =>
                {
                    viewModel.ApproveInterventionResult(this.interventionResult);
                }
            );
            }
        }

        public long orderId
        {
            get
            {
                return interventionResult.orderId;
            }
        }
        public string message
        {
            get
            {
                return interventionResult.message;
            }
        }

        public List<Item> items
        {
            get
            {
                return interventionResult.items;
            }
        }
        public AbstractInterventionResult result
        {
            get
            {
                return interventionResult;
            }
        }
    }
}
