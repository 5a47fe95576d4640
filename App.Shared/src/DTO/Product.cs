/*
 * Price of one product at a station, with when that price was last set.
 */
using System;

namespace App.Shared.DTO
{
    public class Product
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public double Price { get; set; }
        public DateTime LastUpdate { get; set; }
    }
}
