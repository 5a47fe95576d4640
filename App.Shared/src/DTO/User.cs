/*
 * A login account with its password and the gas stations it manages.
 */
using System.Collections.Generic;

namespace App.Shared.DTO
{
    public class User
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public List<Station> Stations { get; set; } = new List<Station>();
    }
}
