/*
 * Bindable view model for one product on the products page: its id, title, description, price and
 * purchase button text. The purchase command forwards to `OnPurchase` and can run only while
 * `IsPurchaseEnabled` is true. That flag's setter makes the command re-check whether it can run.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.Products;

namespace Calculator2.Views.ProductsPage
{
    public class ProductViewModel : NotifyingModel
    {
        private readonly RelayCommand _purchaseCommand;
        private bool _purchaseEnabled;
        private string _price = string.Empty;
        private string _purchaseButtonContent = string.Empty;

        internal ProductViewModel()
        {
            // Stored both as `ICommand` and as the concrete command, so that `IsPurchaseEnabled`
            // can call `NotifyCanExecuteChanged` on it.
            PurchaseCommand = _purchaseCommand = new RelayCommand(() => OnPurchase(), () => IsPurchaseEnabled);
        }

        public ProductId ProductId { get; internal set; }

        public string Title { get; internal set; }

        public string Description { get; internal set; }

        public string Price 
        { 
            get { return _price; } 
            internal set { SetPropertyAndNotifyChange(ref _price, value); } 
        }

        public string PurchaseButtonContent
        {
            get { return _purchaseButtonContent; }
            internal set { SetPropertyAndNotifyChange(ref _purchaseButtonContent, value); }
        }

        public ICommand PurchaseCommand { get; }

        internal Action OnPurchase { get; set; }

        internal bool IsPurchaseEnabled 
        { 
            get { return _purchaseEnabled; } 
            // Raises no property change, only the command refresh, and does so on every
            // assignment.
            set { _purchaseEnabled = value; _purchaseCommand.NotifyCanExecuteChanged(); } 
        }
    }
}
