/*
 * A gas station with its address, its map position and the products it sells, each with its own
 * price.
 */
using System.Collections.Generic;

namespace App.Shared.DTO
{
    public class Station
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public List<Product> Products { get; set; } = new List<Product>();

        // Position of the station on the map.
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
