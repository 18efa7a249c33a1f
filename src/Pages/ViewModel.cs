/*
 * Holds a selected route id and a sum for binding. Changing the id looks the route up in a new
 * GruzEntities context and sets the sum from its price, raising change notifications for both.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace LanteLor.Pages
{
    public class ViewModel : INotifyPropertyChanged
    {
        private int selectedRouteId;
        private int sum;
       
        public ObservableCollection<Marshruts> Marshruts { get; set; }

        public int SelectedRouteId
        {
            get { return selectedRouteId; }
            set
            {
                // Equal values are ignored, so re-selecting the same id neither notifies nor
                // queries the database.
                if (selectedRouteId != value)
                {
                    selectedRouteId = value;
                    OnPropertyChanged("SelectedRouteId");
                    UpdateSum();
                }
            }
        }

        public int Sum
        {
            get { return sum; }
            set
            {
                if (sum != value)
                {
                    sum = value;
                    OnPropertyChanged("Sum");
                }
            }
        }

        public ViewModel()
        {
            Marshruts = new ObservableCollection<Marshruts>();
        }

        private void UpdateSum()
        {
            using (var db = new GruzEntities())
            {
                var selectedRoute = db.Marshruts.FirstOrDefault(m => m.id == selectedRouteId);
                if (selectedRoute != null)
                {
                    // The cast drops any fractional part, so a price of 1500.75 gives a Sum of
                    // 1500.
                    Sum = (int)selectedRoute.price;
                }
                else
                {
                    // An id with no matching route resets Sum to 0 instead of keeping the previous
                    // route's price.
                    Sum = 0;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
