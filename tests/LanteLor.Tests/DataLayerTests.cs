/*
 * xUnit tests that run the program's entity classes and contexts through the steps the pages take,
 * against a SQLite database that the collection fixture places in a fresh temporary folder and
 * SchemaInitializer builds. All tests share that database and the single context from
 * GruzEntities.GetContext(), so tests add rows under distinct names, and many checks read through
 * a new context, which sees the database rather than objects the shared context still tracks. The
 * private helpers repeat the login and history-search steps and add a route, driver and customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanteLor.Pages;
using Xunit;

namespace LanteLor.Tests
{
    /// <summary>
    /// The jobs' data layer, through the program's own classes as the pages join them.
    /// </summary>
    [Collection("Database")]
    public class DataLayerTests
    {
        [DatabaseFact]
        public void OrderPageShowsThePriceOfTheChosenRoute()
        {
            var route = new Marshruts { name = "Москва — Тула", dalnost = 180, dni = 1, price = 4500 };
            GruzEntities.GetContext().Marshruts.Add(route);
            // Saving through the shared context gives route.id its database-assigned value before
            // the model is pointed at it.
            GruzEntities.GetContext().SaveChanges();

            var model = new ViewModel();
            // Sum follows the chosen route: this route's id gives its price, 4500, and -1, which
            // matches no route, gives 0.
            model.SelectedRouteId = route.id;
            Assert.Equal(4500, model.Sum);

            model.SelectedRouteId = -1;
            Assert.Equal(0, model.Sum);
        }

        [DatabaseFact]
        public void StaffAccountFromTheSchemaLogsInAsStaff()
        {
            // The schema's staff account, login and password admin, is found through the
            // plain-text branch of Verify and carries role 2.
            AuthUser authUser = LogIn("admin", "admin");
            Assert.NotNull(authUser);
            Assert.Equal(2, authUser.role);

            // The schema's password, saved as typed, is hashed at that first login and still fits.
            using (var context = new GruzEntities())
                Assert.NotEqual("admin", context.AuthUser.Single(p => p.login == "admin").password);
            // The stored value is now a PBKDF2 string, so this login verifies by hash and skips
            // the rehash; a wrong password verifies against no row and gives null.
            Assert.NotNull(LogIn("admin", "admin"));
            Assert.Null(LogIn("admin", "wrong"));
        }

        [DatabaseFact]
        public void RegisteredCustomerTakesTheLoginAndLogsInAsCustomer()
        {
            // As RegPage.BtnReg_Click checks and saves.
            Assert.Equal(0, Appdata.db.AuthUser.Count(x => x.login == "petrova"));
            // The customer is saved with role 1 and only the output of PasswordHasher.Hash as its
            // password.
            Appdata.db.AuthUser.Add(new AuthUser { SurName = "Петрова", Name = "Ольга", login = "petrova", password = PasswordHasher.Hash("secret"), role = 1 });
            Appdata.db.SaveChanges();

            Assert.True(Appdata.db.AuthUser.Count(x => x.login == "petrova") > 0);
            // A new context reads the row from the database rather than Appdata.db's tracked copy;
            // the stored value has the form scheme$iterations$salt$hash.
            using (var context = new GruzEntities())
                Assert.DoesNotContain("secret", context.AuthUser.Single(p => p.login == "petrova").password);
            // The stored value is a hash, so Verify recomputes PBKDF2 and LogIn leaves the row as
            // it is.
            AuthUser authUser = LogIn("petrova", "secret");
            Assert.Equal(1, authUser.role);
            Assert.Equal("Петрова Ольга", authUser.FullName);
            // Passwords are case-sensitive: "Secret" derives a different hash, so no row verifies.
            Assert.Null(LogIn("petrova", "Secret"));
        }

        [DatabaseFact]
        public void SendingAnOrderToADriverMakesItAJobAndRemovesTheOrder()
        {
            var (route, driver, customer) = AddRouteDriverCustomer("Омск — Томск", "Зайцев", "Волков");
            // The order's sum copies the route's price, 7000 from AddRouteDriverCustomer.
            var order = new Orders { AuthUserId = customer.id, email = "volkov@example.com", marshrutId = route.id, weight = 3, carname = "Грузовик", date = new DateTime(2026, 5, 20), sum = route.price };
            GruzEntities.GetContext().Orders.Add(order);
            GruzEntities.GetContext().SaveChanges();

            // The steps of AdminOrder.BtnReady_Click: the job leaves on the order's date and comes
            // back on the date picked with the driver; it keeps the order's id, then the order goes.
            using (var context = new GruzEntities())
            {
                // The job copies route, customer, sum and departure date from the order and keeps
                // its id in OrderID, which carries no foreign key.
                context.Rabota.Add(new Rabota { idmarshrut = order.marshrutId, iddriver = driver.id, datevozvrt = new DateTime(2026, 5, 25), dateotrp = order.date, userid = order.AuthUserId, summa = order.sum, OrderID = order.id });
                Assert.True(context.SaveChanges() > 0);
                // The order was added through the shared context, so this context loads its own
                // copy with Find before removing it; an entity it does not track can't be removed.
                context.Orders.Remove(context.Orders.Find(order.id));
                Assert.True(context.SaveChanges() > 0);
            }

            using (var context = new GruzEntities())
            {
                // A fresh context confirms the order row is gone and that one job carries its id;
                // job.Drivers is loaded when read, while the context is still open.
                Assert.Null(context.Orders.Find(order.id));
                Rabota job = context.Rabota.Single(r => r.OrderID == order.id);
                Assert.Equal("Зайцев", job.Drivers.surname);
                Assert.Equal(new DateTime(2026, 5, 20), job.dateotrp);
                Assert.Equal(new DateTime(2026, 5, 25), job.datevozvrt);
            }
        }

        [DatabaseFact]
        public void DeletingARouteTakesItsOrdersAndJobsAlong()
        {
            var (route, driver, customer) = AddRouteDriverCustomer("Тверь — Клин", "Соколов", "Лебедев");
            // Order and job go through the shared context as well, so the delete below runs in the
            // context that tracks them.
            GruzEntities context = GruzEntities.GetContext();
            context.Orders.Add(new Orders { AuthUserId = customer.id, email = "lebedev@example.com", marshrutId = route.id, weight = 1, carname = "Газель", date = new DateTime(2026, 6, 1), sum = route.price });
            context.Rabota.Add(new Rabota { idmarshrut = route.id, iddriver = driver.id, userid = customer.id, dateotrp = new DateTime(2026, 6, 2), datevozvrt = new DateTime(2026, 6, 3), summa = route.price });
            context.SaveChanges();

            // As DostavkaPage.BtnDelete_Click removes the selected routes.
            context.Marshruts.RemoveRange(new[] { route });
            // The test expects no order or job to remain with this route's id once the route is
            // deleted.
            context.SaveChanges();

            // A new context makes the check read the database, not rows the shared context still
            // holds.
            using (var fresh = new GruzEntities())
            {
                Assert.Empty(fresh.Orders.Where(o => o.marshrutId == route.id).ToList());
                Assert.Empty(fresh.Rabota.Where(r => r.idmarshrut == route.id).ToList());
            }
        }

        [DatabaseFact]
        public void ReportIsSavedAndEditedAsOtchetEditPageDoes()
        {
            var report = new Otchet { month = "Март", summa = 125000 };
            GruzEntities.GetContext().Otchet.Add(report);
            GruzEntities.GetContext().SaveChanges();
            // The report is still tracked by the shared context, so changing summa and saving
            // again sends an update: 125000 becomes 130000.
            report.summa = 130000;
            GruzEntities.GetContext().SaveChanges();

            using (var context = new GruzEntities())
            {
                Otchet saved = context.Otchet.Single(o => o.id == report.id);
                Assert.Equal("Март", saved.month);
                Assert.Equal(130000, saved.summa);
            }
        }

        [DatabaseFact]
        public void JobReadsBackTheNamesZakazPageShows()
        {
            var (route, driver, customer) = AddRouteDriverCustomer("Казань — Самара", "Петров", "Сидоров");
            // OrderID 12 points at no order; since that column has no foreign key, the insert
            // still goes through.
            var job = new Rabota
            {
                idmarshrut = route.id,
                iddriver = driver.id,
                userid = customer.id,
                dateotrp = new DateTime(2026, 3, 1),
                datevozvrt = new DateTime(2026, 3, 5),
                summa = 7000,
                OrderID = 12
            };
            // The route, driver and customer were saved by the shared context, so the job links
            // them by id only and this context inserts just the job row.
            using (var context = new GruzEntities())
            {
                context.Rabota.Add(job);
                // SaveChanges fills job.id with the generated key, which the read-back below looks
                // up.
                context.SaveChanges();
            }

            using (var context = new GruzEntities())
            {
                Rabota saved = context.Rabota.Single(r => r.id == job.id);
                Assert.Equal("Казань — Самара", saved.Marshruts.name);
                Assert.Equal("Петров", saved.Drivers.surname);
                // FullName joins the helper's surname with its fixed first name Иван.
                Assert.Equal("Сидоров Иван", saved.AuthUser.FullName);
                Assert.Equal(new DateTime(2026, 3, 1), saved.dateotrp);
            }
        }

        [DatabaseFact]
        public void CabinetOrdersKeepTheirRouteAfterTheContextIsDisposed()
        {
            var (route, _, customer) = AddRouteDriverCustomer("Пермь — Уфа", "Орлов", "Белов");
            GruzEntities.GetContext().Orders.Add(new Orders
            {
                AuthUserId = customer.id,
                email = "belov@example.com",
                marshrutId = route.id,
                weight = 2,
                carname = "Фермер",
                date = new DateTime(2026, 4, 10),
                sum = route.price
            });
            GruzEntities.GetContext().SaveChanges();

            // As KabinetPage.LoadOrders reads them.
            List<Orders> ordersForUser;
            using (var dbContext = new GruzEntities())
            {
                // Include loads each order's route in the same query, so Marshruts can still be
                // read after the context is disposed, when a lazy load would fail.
                ordersForUser = dbContext.Orders.Include("Marshruts").Where(o => o.AuthUserId == customer.id).ToList();
            }
            Assert.Equal("Пермь — Уфа", Assert.Single(ordersForUser).Marshruts.name);

            // As KabinetPage.BtnDelete_Click deletes the selected ones, found again by id in a
            // context of its own; the shared context stays open for the other pages.
            using (var context = new GruzEntities())
            {
                // The ids are copied into a list so Contains becomes part of a database query; the
                // loaded orders belong to the disposed context and are not removed themselves.
                var ids = ordersForUser.Select(o => o.id).ToList();
                context.Orders.RemoveRange(context.Orders.Where(o => ids.Contains(o.id)));
                context.SaveChanges();
            }
            // The shared context's query goes to the database, so the deleted order no longer
            // appears even though that context added it.
            Assert.Empty(GruzEntities.GetContext().Orders.Where(o => o.AuthUserId == customer.id).ToList());
        }

        [DatabaseFact]
        public void FailedSaveOfAnEditPageBreaksNoLaterSave()
        {
            var (route, _, customer) = AddRouteDriverCustomer("Курск — Орёл", "Титов", "Фомин");
            GruzEntities context = GruzEntities.GetContext();
            // AuthUserId is 1000 past the new customer's id, and the test expects the save below
            // to fail on it.
            var order = new Orders { AuthUserId = customer.id + 1000, email = "fomin@example.com", marshrutId = route.id, weight = 1, carname = "Газель", date = new DateTime(2026, 7, 1), sum = route.price };

            // As AdminOrderEdit.BtnSave_Click: the save fails, and its catch takes the order back out,
            // with the log entry that was not yet added.
            context.Orders.Add(order);
            Assert.ThrowsAny<Exception>(() => context.SaveChanges());
            // Detaching the failed order stops the shared context from trying to insert it again
            // at every later SaveChanges.
            context.Entry(order).State = System.Data.Entity.EntityState.Detached;
            context.Entry(new HistoryOperation()).State = System.Data.Entity.EntityState.Detached;

            // Another page's save goes through, and so does the corrected order saved again.
            context.Otchet.Add(new Otchet { month = "Июль", summa = 1 });
            // With the failed order detached, an unrelated save succeeds.
            context.SaveChanges();
            // Pointing the order at the real customer and adding it again makes it a new insert,
            // and the database assigns the nonzero id checked below.
            order.AuthUserId = customer.id;
            context.Orders.Add(order);
            context.SaveChanges();
            Assert.NotEqual(0, order.id);
        }

        [DatabaseFact]
        public void HistorySearchFindsCyrillicTextInAnyCase()
        {
            // The account is reached only through the history row's navigation property, so
            // SaveChanges inserts it too and fills user_id.
            var user = new AuthUser { SurName = "Кузнецова", Name = "Анна", login = "kuznetsova", password = "1", role = 2 };
            GruzEntities.GetContext().HistoryOperation.Add(new HistoryOperation
            {
                AuthUser = user,
                create_at = DateTime.Now,
                operation = "Создана запись о водителе (7) этим пользователем (логин)kuznetsova"
            });
            GruzEntities.GetContext().SaveChanges();

            // Both sides are lowered, the database side by the lower() the program registers, so
            // the lowercase query matches "Создана" and the uppercase surname matches "Кузнецова";
            // SQLite's own lower() would leave Cyrillic unchanged.
            Assert.Single(SearchHistory("создана запись о водителе (7)"));
            Assert.Single(SearchHistory("КУЗНЕЦОВА"));
            Assert.Empty(SearchHistory("Смирнова"));
        }

        /// <summary>The steps of AuthPage.BtnAuth_Click.</summary>
        private static AuthUser LogIn(string login, string password)
        {
            // The login filter runs in SQL, then AsEnumerable moves to memory, since Verify is
            // .NET code the query can't translate; the first row whose stored value verifies is
            // returned, or null.
            AuthUser authUser = Appdata.db.AuthUser.Where(p => p.login == login).AsEnumerable().FirstOrDefault(p => PasswordHasher.Verify(password, p.password));
            // Only a value stored as typed equals the password; it is replaced by a hash and saved
            // through Appdata.db, the context tracking this row, so later logins verify by PBKDF2.
            if (authUser != null && authUser.password == password)
            {
                authUser.password = PasswordHasher.Hash(password);
                Appdata.db.SaveChanges();
            }
            return authUser;
        }

        /// <summary>The filter of HistoryPage.BtnSearch_Click.</summary>
        private static List<HistoryOperation> SearchHistory(string text)
        {
            // A row matches if either its operation or its account's surname contains the text;
            // for example "КУЗНЕЦОВА" lowers to "кузнецова", found in Кузнецова lowered the same
            // way.
            return GruzEntities.GetContext().HistoryOperation.Where(x =>
                x.operation.ToLower().Contains(text.ToLower()) ||
                x.AuthUser.SurName.ToLower().Contains(text.ToLower())).ToList();
        }

        /// <summary>
        /// Each call adds a route priced 7000, a driver and a customer whose login is the surname
        /// and whose password is "1", all saved through the shared context so every id is set on
        /// return.
        /// </summary>
        private static (Marshruts, Drivers, AuthUser) AddRouteDriverCustomer(string routeName, string driverSurname, string customerSurname)
        {
            var route = new Marshruts { name = routeName, dalnost = 350, dni = 2, price = 7000 };
            var driver = new Drivers { surname = driverSurname, name = "Пётр", patronymic = "Петрович", experience = 5 };
            var customer = new AuthUser { SurName = customerSurname, Name = "Иван", login = customerSurname, password = "1", role = 1 };
            GruzEntities context = GruzEntities.GetContext();
            context.Marshruts.Add(route);
            context.Drivers.Add(driver);
            context.AuthUser.Add(customer);
            context.SaveChanges();
            return (route, driver, customer);
        }
    }
}
