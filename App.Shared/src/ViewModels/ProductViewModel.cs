/*
 * Copies a Product's name, price and last update time into properties that raise PropertyChanged,
 * but only when a value actually changes. Values are copied once in the constructor. Before anyone
 * subscribes, PropertyChanged is null, so those first assignments notify no one.
 */
using App.Shared.DTO;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace App.Shared.ViewModels
{
    public class ProductViewModel : INotifyPropertyChanged
    {
        
        private string _name;
        public event PropertyChangedEventHandler PropertyChanged;

        public ProductViewModel(Product product)
        {
            Name = product.Name;
            Price = product.Price;
            LastUpdate = product.LastUpdate;


        }

        public string Name
        {
            get { return _name; }
            set { ChangePropertyValue<String>(ref _name, value); }
        }
        private double _price;

        public double Price
        {
            get { return _price; }
            set { ChangePropertyValue<double>(ref _price, value); }
        }

        private DateTime _lastUpdate;

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { ChangePropertyValue<DateTime>(ref _lastUpdate, value); }
        }


        private bool ChangePropertyValue<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            // Values are boxed and compared with their own Equals. Setting Price to 2.5 when it is
            // already 2.5 returns false and raises nothing.
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        private void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call skips raising when there are no handlers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
