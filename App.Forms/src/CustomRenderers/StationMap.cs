using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Maps;

using App.Shared.DTO;

namespace App.Forms.CustomRenderers
{
    /// <summary>
    /// A map of gas stations; each platform's renderer draws the stations at their positions.
    /// </summary>
    public class StationMap : Map
    {
        public static readonly BindableProperty StationsProperty =
            BindableProperty.Create(nameof(Stations), typeof(List<Station>), typeof(StationMap));

        public List<Station> Stations
        {
            get { return (List<Station>)GetValue(StationsProperty); }
            set { SetValue(StationsProperty, value); }
        }
    }
}
