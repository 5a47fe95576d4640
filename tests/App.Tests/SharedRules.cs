/*
 * Tests for the shared view models. Each test builds its own DataViewModel or ProductViewModel, so
 * no state carries over. They check that a failed login keeps the current user, that selections
 * outside the current lists are ignored silently, and that ProductViewModel raises PropertyChanged
 * only for real changes.
 */
using System;
using System.Collections.Generic;

using App.Shared.DTO;
using App.Shared.ViewModels;
using Xunit;

namespace App.Tests
{
    public class SharedRules
    {
        [Fact]
        public void LoginSetsTheMatchingUserAndKeepsItOnFailure()
        {
            var data = new DataViewModel();

            Assert.True(data.Login("jperez", "perez2026"));
            Assert.Equal("jperez", data.CurrentUser.UserName);

            // A wrong user name and null credentials both return false and leave CurrentUser in
            // place.
            Assert.False(data.Login("guest", "perez2026"));
            Assert.False(data.Login(null, null));
            Assert.Equal("jperez", data.CurrentUser.UserName);
        }

        [Fact]
        public void SelectionOutsideTheCurrentListIsIgnored()
        {
            var data = new DataViewModel();
            data.Login("jperez", "perez2026");
            // Users[2] is another user, so its stations are outside the signed-in user's list.
            var other = data.Users[2];
            data.CurrenStation = data.CurrentUser.Stations[1];
            data.CurrenProduct = data.CurrenStation.Products[2];
            var changes = new List<string>();
            data.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            // The new User has matching fields but is not an object from Users, and the test
            // expects it to be rejected.
            data.CurrentUser = new User { UserName = "jperez", Password = "perez2026" };
            data.CurrenStation = other.Stations[0];
            // This product belongs to Stations[0], not to the selected Stations[1].
            data.CurrenProduct = data.CurrentUser.Stations[0].Products[0];

            Assert.Empty(changes);
            Assert.Equal("jperez", data.CurrentUser.UserName);
            Assert.Same(data.CurrentUser.Stations[1], data.CurrenStation);
            Assert.Same(data.CurrenStation.Products[2], data.CurrenProduct);
        }

        [Fact]
        public void ProductViewModelRaisesOncePerChangedValue()
        {
            var product = new Product { Name = "Magna", Price = 22.5, LastUpdate = new DateTime(2026, 12, 1) };
            var viewModel = new ProductViewModel(product);
            var changes = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            // The first three assignments and the second 23 repeat current values, so exactly
            // three names are expected, in assignment order.
            viewModel.Name = "Magna";
            viewModel.Price = 22.5;
            viewModel.LastUpdate = new DateTime(2026, 12, 1);
            viewModel.Price = 23;
            viewModel.Price = 23;
            viewModel.LastUpdate = new DateTime(2026, 12, 2);
            viewModel.Name = "Premium";

            Assert.Equal(new[] { "Price", "LastUpdate", "Name" }, changes);
        }
    }
}
