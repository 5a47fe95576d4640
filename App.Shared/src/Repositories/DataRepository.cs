/*
 * Holds in memory a fixed list of users, each built with its stations, and finds a user by
 * matching both name and password exactly. CreateUser turns the stations it is given into the
 * user's list. CreateStation gives every station the same three products, Magna, Premium and
 * Diésel, with the three prices passed in that order, all stamped with one fixed update time.
 * Nothing is loaded or saved: each DataRepository instance builds its own copy of this data, so a
 * change to one instance's users never reaches another.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Shared.DTO;

namespace App.Shared.Repositories
{
    /// <summary>
    /// The app's data, held in code: the users, their gas stations and the products each sells.
    /// </summary>
    public class DataRepository
    {
        public IList<User> Users { get; } = new List<User>
        {
            CreateUser("guest", "gake123",
                CreateStation("Estación Centro", "Av. Juárez 120, Centro", 19.4326, -99.1332, 22.49, 24.19, 25.39),
                CreateStation("Estación Reforma", "Paseo de la Reforma 505, Cuauhtémoc", 19.4270, -99.1677, 22.79, 24.59, 25.69)),
            CreateUser("jperez", "perez2026",
                CreateStation("Estación Norte", "Calz. Vallejo 1020, Azcapotzalco", 19.4870, -99.1450, 22.39, 24.09, 25.29),
                CreateStation("Estación Sur", "Av. Tlalpan 3400, Coyoacán", 19.3300, -99.1400, 22.59, 24.29, 25.49),
                CreateStation("Estación Oriente", "Calz. Ignacio Zaragoza 800, Iztacalco", 19.4100, -99.0700, 22.29, 23.99, 25.19)),
            CreateUser("mlopez", "lopez2026",
                CreateStation("Estación Poniente", "Av. Constituyentes 900, Miguel Hidalgo", 19.4050, -99.2100, 22.69, 24.39, 25.59),
                CreateStation("Estación Satélite", "Periférico Norte 2200, Naucalpan", 19.5100, -99.2350, 22.89, 24.69, 25.79))
        };

        public User FindByUserNameAndPassword(string userName, string password)
        {
            // Both fields use ordinal, case-sensitive equality. With no match, or with a null
            // argument (every stored name is non-null), the result is null; if names repeat, the
            // first user in the list wins.
            return Users.FirstOrDefault(user => user.UserName == userName && user.Password == password);
        }

        private static User CreateUser(string userName, string password, params Station[] stations)
        {
            return new User { UserName = userName, Password = password, Stations = stations.ToList() };
        }

        private static Station CreateStation(string name, string address, double latitude, double longitude,
            double regular, double premium, double diesel)
        {
            // All three products of a fresh station share this one stamp.
            var lastUpdate = new DateTime(2026, 12, 1, 6, 0, 0);
            return new Station
            {
                Name = name,
                Address = address,
                Latitude = latitude,
                Longitude = longitude,
                Products = new List<Product>
                {
                    new Product { Name = "Magna", Description = "Gasolina regular de 87 octanos", Price = regular, LastUpdate = lastUpdate },
                    new Product { Name = "Premium", Description = "Gasolina de 91 octanos", Price = premium, LastUpdate = lastUpdate },
                    new Product { Name = "Diésel", Description = "Diésel para motores a diésel", Price = diesel, LastUpdate = lastUpdate }
                }
            };
        }
    }
}
