/*
 * End-to-end tests that call the running site over HTTP and prepare rows directly in its
 * PostgreSQL database. They cover login codes, adding and editing records, emergency orders and
 * their mail, and page headings. Every name a test creates ends in one random suffix, so each
 * run's rows stay apart from earlier runs' rows in the shared database.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace MedDeliver.Tests
{
    // Runs against the site that start.sh starts on 127.0.0.1:8080, with its database.
    public class SiteTests
    {
        /// <summary>
        /// All tests share a single client, so each relative route resolves against this base
        /// address.
        /// </summary>
        static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        /// <summary>
        /// Eight hex digits from a new GUID, fixed for the whole run. For example, "Admin" + Unique
        /// becomes "Admin" followed by those eight digits.
        /// </summary>
        static readonly string Unique = Guid.NewGuid().ToString("N").Substring(0, 8);

        static void Sql(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Database=meddeliver;Username=meddeliver;Password=meddeliver"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sends JSON built from any object, waits for the reply, and returns its status with the
        /// parsed body. Every reply, including 404s, must carry JSON, or parsing throws.
        /// </summary>
        static (HttpStatusCode, JToken) Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
                request.Content = new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            var response = Http.SendAsync(request).Result;
            return (response.StatusCode, JToken.Parse(response.Content.ReadAsStringAsync().Result));
        }

        [Theory]
        [InlineData("Admin", "pw", "01")]
        [InlineData("Medical", "pw", "02")]
        [InlineData("User", "pw", "03")]
        [InlineData("Guest", "pw", "04")]
        [InlineData("Admin", "wrong", "05")]
        public void LoginAnswersTheCodeOfTheRole(string role, string password, string code)
        {
            string name = role + Unique;
            // Identifiers are quoted because PostgreSQL would otherwise fold them to lower case
            // and miss the mixed-case names of the generated tables. The stored password is always
            // 'pw'.
            Sql("INSERT INTO \"UserRecords\" (\"User_Name\", \"Password\", \"Role\") VALUES (@p0, 'pw', @p1)", name, role);
            var (status, body) = Send(HttpMethod.Post, "api/Login", new { User_Name = name, Password = password });
            Assert.Equal(HttpStatusCode.OK, status);
            // The roles Admin, Medical, User and Guest expect codes 01 to 04. A wrong password
            // expects 05, even for an Admin.
            Assert.Equal(code, (string)body["Code"]);
        }

        [Theory]
        [InlineData("api/Medicines", "MedicineName")]
        [InlineData("api/MedList", "StoreNames")]
        [InlineData("api/Invoice", "UserName")]
        public void AddListFindAndUpdate(string route, string field)
        {
            // The posted object sets only one field, so creation must accept rows whose other
            // columns are empty.
            var (status, created) = Send(HttpMethod.Post, route, new JObject { [field] = "new" + Unique });
            Assert.Equal(HttpStatusCode.Created, status);
            // The created row is echoed back with its new Id, and that Id is then used for the
            // list, fetch and update checks.
            int id = (int)created["Id"];
            Assert.Contains(Send(HttpMethod.Get, route).Item2, row => (int)row["Id"] == id);

            // The update sends only the one field and then reads it back by id to confirm the
            // change was stored.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, route + "/" + id, new JObject { [field] = "changed" }).Item1);
            Assert.Equal("changed", (string)Send(HttpMethod.Get, route + "/" + id).Item2[field]);

            // Id 0 is used as an id no row has. Both GET and PUT must answer 404 for it.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, route + "/0").Item1);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Put, route + "/0", new JObject { [field] = "x" }).Item1);
        }

        [Fact]
        public void EmergencyOrdersOfAStoreOwner()
        {
            string store = "Store" + Unique, owner = "Owner" + Unique;
            Sql("INSERT INTO \"MedicalStoreLists\" (\"StoreNames\", \"OwnerName\") VALUES (@p0, @p1)", store, owner);
            // The second order names another store, so filtering by owner must exclude it while
            // the unfiltered list still includes it.
            Sql("INSERT INTO \"Emergencies\" (\"FirstName\", \"MedicalStoreName\", \"Status\") VALUES ('a', @p0, 'New'), ('b', 'Other', 'New')", store);

            // The username is matched against the store's OwnerName, not against the order itself.
            var (status, orders) = Send(HttpMethod.Get, "api/Emergency?username=" + owner);
            Assert.Equal(HttpStatusCode.OK, status);
            var order = Assert.Single(orders);
            Assert.Contains(Send(HttpMethod.Get, "api/Emergency").Item2, o => (string)o["MedicalStoreName"] == "Other");

            // The whole order object as returned is sent back with only its status changed.
            order["Status"] = "Delivered";
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "api/Emergency/" + order["Id"], order).Item1);
            Assert.Equal("Delivered", (string)Send(HttpMethod.Get, "api/Emergency/" + order["Id"]).Item2["Status"]);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/Emergency/0").Item1);
            // An owner who has no store gets 404 rather than an empty list.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "api/Emergency?username=Nobody" + Unique).Item1);
        }

        [Fact]
        public void EmergencyOrderMailsTheStoreAndTheUser()
        {
            string store = "Mail" + Unique, user = "Buyer" + Unique;
            // Both the store and the buyer have mail addresses, so one order should produce two
            // messages.
            Sql("INSERT INTO \"MedicalStoreLists\" (\"StoreNames\", \"E_mail\") VALUES (@p0, @p1)", store, store + "@example.com");
            Sql("INSERT INTO \"UserRecords\" (\"User_Name\", \"Email\") VALUES (@p0, @p1)", user, user + "@example.com");

            var (status, order) = Send(HttpMethod.Post, "api/Emergency", new { FirstName = user, MedicalStoreName = store, Medicines = "Aspirin", Amount = 2 });
            Assert.Equal(HttpStatusCode.Created, status);
            Assert.Equal(store, (string)Send(HttpMethod.Get, "api/Emergency/" + order["Id"]).Item2["MedicalStoreName"]);
            // Mail is read as files from a Maildir-style new folder. Older runs' messages stay
            // there, so the checks look for this run's unique addresses.
            var mails = Directory.GetFiles("/tmp/meddeliver-mail/new").Select(File.ReadAllText).ToList();
            // "Medicine Amount :2" comes from Amount = 2 in the posted order.
            Assert.Contains(mails, m => m.Contains("To: " + store + "@example.com") && m.Contains("Subject: New Order") && m.Contains("Medicine Amount :2"));
            Assert.Contains(mails, m => m.Contains("To: " + user + "@example.com") && m.Contains("Subject: Order"));

            (status, order) = Send(HttpMethod.Post, "api/Emergency", new { FirstName = "Unlisted" + Unique, MedicalStoreName = store });
            // This buyer has no user record and so no address, yet the order is still created and
            // can be fetched.
            Assert.Equal(HttpStatusCode.Created, status);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Get, "api/Emergency/" + order["Id"]).Item1);
        }

        [Fact]
        public void EmergencyOrderToAnUnknownStoreIsRefused()
        {
            string user = "Lost" + Unique;
            // A store name with no row is refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "api/Emergency", new { FirstName = user, MedicalStoreName = "None" + Unique }).Item1);
            // The refused order must not be stored at all.
            Assert.DoesNotContain(Send(HttpMethod.Get, "api/Emergency").Item2, o => (string)o["FirstName"] == user);
        }

        [Theory]
        [InlineData("", "Log in")]
        [InlineData("Home/Main", "Medical stores")]
        [InlineData("MedicalStore/UserStore", "Medicines")]
        [InlineData("MedicalStore/Emergancy", "Emergency orders")]
        [InlineData("MedicalStore/MedicalProfile", "Medical store profile")]
        [InlineData("MedicalStore/MedicalInvoice", "Invoices")]
        public void PageOpensWithItsHeading(string page, string heading)
        {
            // GetStringAsync throws on a non-success status, so a missing page fails the test
            // before the heading check.
            Assert.Contains("<h1>" + heading + "</h1>", Http.GetStringAsync(page).Result);
        }
    }
}
