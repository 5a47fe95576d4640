/*
 * End-to-end xUnit checks that drive the app through the console phone. Each test starts the app
 * on its own temporary properties file, types commands as a user would, and asserts on the printed
 * text. Type returns only what its own lines printed, while Screen is the page printed most
 * recently. Tests run one at a time because the app and its data live in shared static state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

using App.Forms.Resources;
using App.Shared.DTO;
using App.Shared.ViewModels;
using FormsHost;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps the application, its services and the shared DataViewModel in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>Each job as a user does it: the app started as the phone starts it, typed commands, the screen.</summary>
    public class Jobs : IDisposable
    {
        /// <summary>
        /// GetTempFileName leaves an empty file, so the first start finds no saved login; Dispose
        /// deletes the file after the test.
        /// </summary>
        readonly string _properties = Path.GetTempFileName();
        readonly StringWriter _output = new StringWriter();
        Phone _phone;

        public void Dispose() => File.Delete(_properties);

        string Start()
        {
            _phone = new Phone(_properties, _output);
            return Screen;
        }

        /// <summary>Types the lines and returns all the phone printed meanwhile.</summary>
        string Type(params string[] lines)
        {
            // Output printed earlier is skipped, so the result holds only what these lines caused.
            var start = _output.GetStringBuilder().Length;
            // Do gives false once the app closes or quit is typed, which fails the test and names
            // that line.
            foreach (var line in lines)
                Assert.True(_phone.Do(line), line);
            return _output.ToString().Substring(start);
        }

        /// <summary>The page printed last.</summary>
        string Screen => _output.ToString().Substring(_output.ToString().LastIndexOf("---- "));

        static DataViewModel Data => DependencyService.Get<DataViewModel>();

        [Fact]
        public void StartShowsTheLoginPage()
        {
            var screen = Start();

            Assert.Contains("[Usuario: ]", screen);
            Assert.Contains("(Ingresar como invitado)", screen);
        }

        [Fact]
        public void LoginTakesTheRightPasswordOnly()
        {
            Start();

            // A wrong password only shows a toast; the login button still being on screen shows
            // that no navigation happened.
            var refused = Type("type Usuario = jperez", "type Contraseña = wrong", "tap Ingresar");
            Assert.Contains("[toast] Usuario o contraseña incorrectos", refused);
            Assert.Contains("(Ingresar)", Screen);

            // The user name typed earlier stays in its entry, so only the password changes.
            Type("type Contraseña = perez2026", "tap Ingresar");
            Assert.Contains("- Estación Norte | Calz. Vallejo 1020, Azcapotzalco", Screen);
            Assert.Contains("- Estación Oriente", Screen);
        }

        [Fact]
        public void GuestLoginShowsTheGuestsStations()
        {
            Start();

            Type("tap Ingresar como invitado");

            // The tabs have no titles, so the phone names them by icon file; brackets mark the
            // current tab.
            Assert.StartsWith("---- Estaciones\ntabs: [ic_view_list.png] | ic_place.png", Screen);
            Assert.Contains("- Estación Centro | Av. Juárez 120, Centro", Screen);
            Assert.Contains("- Estación Reforma", Screen);
        }

        [Fact]
        public void LoginIsRememberedAcrossStartsUntilLogout()
        {
            Start();
            Type("tap Ingresar como invitado");

            Assert.Contains("---- Estaciones", Start());

            // Logging out from the toolbar forgets the login, so the next start shows the login
            // page again.
            Type("tap ic_exit_to_app.png");
            Assert.Contains("(Ingresar)", Screen);
            Assert.Contains("(Ingresar)", Start());
        }

        [Fact]
        public void PullToRefreshReloadsTheStations()
        {
            Start();
            Type("tap Ingresar como invitado");
            // This station has no products and no position. It is removed in finally because the
            // data outlives this test's app.
            var added = new Station { Name = "Estación Nueva", Address = "Av. Nueva 1" };
            Data.CurrentUser.Stations.Add(added);
            try
            {
                Assert.DoesNotContain("Estación Nueva", Screen);
                Type("refresh");
                Assert.Contains("- Estación Nueva | Av. Nueva 1", Screen);
            }
            finally
            {
                Data.CurrentUser.Stations.Remove(added);
            }
        }

        [Fact]
        public void TappingAStationOpensItsProductsUntilBack()
        {
            Start();
            Type("tap Ingresar como invitado");

            Type("tap Estación Reforma");
            Assert.StartsWith("---- Estación Reforma", Screen);
            Assert.Contains("- Premium | Gasolina de 91 octanos", Screen);

            Type("back");
            Assert.Contains("- Estación Centro", Screen);
        }

        [Fact]
        public void TheMapShowsOnlyTheOpenStation()
        {
            Start();
            Type("tap Ingresar como invitado");

            Type("tap ic_place.png");
            // Coordinates print in the invariant culture, so the decimal point is a dot on any
            // machine.
            Assert.Contains("* Estación Centro, Av. Juárez 120, Centro (19.4326, -99.1332)", Screen);
            Assert.Contains("* Estación Reforma", Screen);

            // The list tab is selected first because only texts on the visible page can be tapped.
            Type("tap ic_view_list.png", "tap Estación Reforma", "tap ic_place.png");
            Assert.DoesNotContain("Estación Centro", Screen);
            Assert.Contains("* Estación Reforma", Screen);

            Type("tap ic_view_list.png", "back", "tap ic_place.png");
            Assert.Contains("* Estación Centro", Screen);
        }

        [Fact]
        public void SavingAPriceAsksAndWritesPriceAndTime()
        {
            Start();
            Type("tap Ingresar como invitado", "tap Estación Centro", "tap Premium");
            // Centro's Premium was created at 24.19, and the price entry shows that value
            // unchanged.
            Assert.StartsWith("---- Premium\ntoolbar: ic_close\n[Precio: 24.19]", Screen);

            var saved = Type("type Precio = 25.5", "tap Guardar", "yes");

            Assert.Contains("[confirm] ¿Desea programar el nuevo precio?", saved);
            Assert.Contains("[toast] Precio programado", saved);
            Assert.StartsWith("---- Estación Centro", Screen);
            // The guest's first station is Centro, and Premium is its second product.
            var product = Data.CurrentUser.Stations[0].Products[1];
            Assert.Equal(25.5, product.Price);
            // The product started with a fixed creation time, so a stamp within a minute of now
            // shows that the save set the time.
            Assert.True(DateTime.Now - product.LastUpdate < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void DecliningCancellingOrClosingLeavesThePrice()
        {
            Start();
            Type("tap Ingresar como invitado", "tap Estación Centro", "tap Diésel");
            var product = Data.CurrenProduct;
            var before = (product.Price, product.LastUpdate);

            // An unparsable price is typed and then replaced; answering no keeps the product page
            // open.
            Type("type Precio = abc", "type Precio = 30", "tap Guardar", "no");
            Assert.StartsWith("---- Diésel", Screen);
            Type("tap Cancelar");
            Assert.StartsWith("---- Estación Centro", Screen);
            Type("tap Diésel", "type Precio = 31", "tap ic_close");
            Assert.StartsWith("---- Estación Centro", Screen);

            Assert.Equal(before, (product.Price, product.LastUpdate));
        }

        [Fact]
        public void TextsComeInTheDevicesCulture()
        {
            var culture = CultureInfo.CurrentUICulture;
            // Set before Start because the app reads the device culture as it starts; restored
            // afterwards because the setting outlives the test.
            CultureInfo.CurrentUICulture = new CultureInfo("es-MX");
            try
            {
                Start();
                Assert.Equal("es-MX", AppResources.Culture.Name);
                Assert.Contains("(Ingresar)", Screen);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }
}
