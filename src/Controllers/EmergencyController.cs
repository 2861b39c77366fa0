/*
 * Web API endpoints for emergency medicine orders: list them all or per store owner, fetch one by
 * Id, create one and update one. Each action opens its own Database1Entities context in a using
 * block and materializes results with ToList or FirstOrDefault before the context is disposed.
 * Creating an order links three tables. The order's MedicalStoreName must match a
 * MedicalStoreLists row, whose E_mail gets a notice. If a UserRecords row has a User_Name equal to
 * the order's FirstName, that user also gets a confirmation mail, and only then is the order
 * saved. Mail host and credentials come from the MailHost, MailUser and MailPassword app settings.
 */
using MedDeliver.Models;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
namespace MedDeliver.Controllers
{
    public class EmergencyController : ApiController
    {
        /// <summary>
        /// Lists orders. With the default "all", every Emergencies row is returned; any other value
        /// is treated as a store owner's name, and only that store's orders come back.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage Getemer(string username = "all")
        {
            using (Database1Entities entities = new Database1Entities())
            {
                if (username == "all")
                {
                    // ToList runs the query while the context is still open; returning the bare
                    // query would leave it to run after the using block has disposed the context.
                    return Request.CreateResponse(HttpStatusCode.OK, entities.Emergencies.ToList());
                }
                else
                {
                    // Only the first store whose OwnerName equals the name is used, so orders for
                    // any other store with the same owner are not included.
                    var store = entities.MedicalStoreLists.FirstOrDefault(e => e.OwnerName == username);
                    if (store == null)
                    {
                        return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Medical store of " + username + " not found");
                    }
                    // Orders link to a store by name, not by key. For owner "owner1" with store
                    // "CityMed", this returns the rows whose MedicalStoreName is "CityMed"; a
                    // store with no orders gives 200 with an empty list.
                    var orders = entities.Emergencies.Where(e => e.MedicalStoreName == store.StoreNames).ToList();
                    return Request.CreateResponse(HttpStatusCode.OK, orders);
                }

            }
        }





        /// <summary>
        /// Returns 200 with the single order whose Id matches, or 404 with a message when no row
        /// matches.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage Getemer(int id)
        {
            using (Database1Entities entities = new Database1Entities())
            {
                var emer = entities.Emergencies.FirstOrDefault(e => e.Id == id);
                if (emer != null)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, emer);
                }
                else
                {
                    return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found");
                }
            }
        }




        /// <summary>
        /// Creates an order after notifying the store and, if one matches, the customer. Any
        /// exception along the way, including a failed mail send or save, is returned as 400
        /// carrying the exception.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage Postemer([FromBody] Emergency emer)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {
                    // The exact StoreNames match both validates the order and supplies the
                    // recipient for the store's mail. With no match the method stops here with
                    // 400, and nothing is sent or saved.
                    var store = entities.MedicalStoreLists.FirstOrDefault(e => e.StoreNames == emer.MedicalStoreName);
                    if (store == null)
                    {
                        return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Medical store " + emer.MedicalStoreName + " not found");
                    }


                    System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
                    System.Net.Mail.SmtpClient SmtpServer = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["MailHost"]);

                    msg.From = new System.Net.Mail.MailAddress("notifications@pharmacy-mail.example");
                    msg.To.Add(store.E_mail);

                    // The body puts the order's name, address, phone, email, medicines and amount
                    // one per line, under a greeting with the store name.
                    msg.Body = " Dear  " + emer.MedicalStoreName + Environment.NewLine + Environment.NewLine + "you have received new emergecy order"
                       + Environment.NewLine + "Name :" + emer.FirstName + Environment.NewLine + "Address : " + emer.Address + Environment.NewLine + "Mobile :" + emer.ContactNo +
                       Environment.NewLine + "Email :" + emer.E_mail + Environment.NewLine + "Medicine :" + emer.Medicines + Environment.NewLine + "Medicine Amount :" + emer.Amount + Environment.NewLine;

                    msg.Subject = "New Order";

                    // Port 587, SSL and the configured user and password are set before Send; the
                    // customer mail below repeats the same settings.
                    SmtpServer.Port = 587;
                    SmtpServer.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["MailUser"], System.Configuration.ConfigurationManager.AppSettings["MailPassword"]);
                    SmtpServer.EnableSsl = true;

                    // Send is synchronous, so a failure throws into the catch before the order is
                    // added. The client and message are disposed only when Send returns.
                    SmtpServer.Send(msg);
                    SmtpServer.Dispose();
                    msg.Dispose();

                    // The customer is found by matching User_Name against the order's FirstName.
                    // If none matches, no confirmation goes out, but the order is still saved.
                    var user = entities.UserRecords.FirstOrDefault(e => e.User_Name == emer.FirstName);



                    if (user != null)
                    {
                        System.Net.Mail.MailMessage msg1 = new System.Net.Mail.MailMessage();
                        System.Net.Mail.SmtpClient SmtpServer1 = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["MailHost"]);
                        msg1.From = new System.Net.Mail.MailAddress("notifications@pharmacy-mail.example");
                        msg1.To.Add(user.Email);

                        msg1.Body = " Dear  " + emer.FirstName + Environment.NewLine + Environment.NewLine + "your emergency order has have received " ;
                        msg1.Subject = " Order";

                        SmtpServer1.Port = 587;
                        SmtpServer1.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["MailUser"], System.Configuration.ConfigurationManager.AppSettings["MailPassword"]);
                        SmtpServer1.EnableSsl = true;

                        SmtpServer1.Send(msg1);
                        SmtpServer1.Dispose();
                        msg1.Dispose();
                    }
                    // Saving comes after both mails, so a throw from the customer mail leaves the
                    // order unsaved even though the store's mail has already gone out.
                    entities.Emergencies.Add(emer);
                    entities.SaveChanges();

                    var message = Request.CreateResponse(HttpStatusCode.Created, emer);
                    // The Id is read after SaveChanges and appended to the request URI: a POST to
                    // URI U that stores Id 7 gets a Location of U/7.
                    message.Headers.Location = new Uri(Request.RequestUri + "/" + emer.Id.ToString());
                    return message;
                }
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, ex);//Exception genrate and show to client side
            }
        }





        /// <summary>
        /// Overwrites twelve fields of the stored order with the body's values, nulls included.
        /// MedicalStoreName, Id and any other unlisted property keep their stored values. A missing
        /// Id gives 404, and a null body throws on the first copy and returns 400.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage Putemer(int id, [FromBody] Emergency emer)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {
                    var entit = entities.Emergencies.FirstOrDefault(e => e.Id == id);
                    if (entit == null)
                    {
                        return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found to update");
                    }
                    else
                    {
                        entit.FirstName = emer.FirstName;
                        entit.LastName = emer.LastName;
                        entit.Gender = emer.Gender;
                        entit.E_mail = emer.E_mail;
                        entit.D_O_B = emer.D_O_B;
                        entit.Password = emer.Password;
                        entit.ContactNo = emer.ContactNo;
                        entit.AltNo = emer.AltNo;
                        entit.Amount = emer.Amount;
                        entit.Medicines = emer.Medicines;
                        entit.Address = emer.Address;
                        entit.Status = emer.Status;
                        // The entity was loaded by this context and is tracked, so SaveChanges
                        // writes this row, and the updated entity is returned with 200.
                        entities.SaveChanges();
                        return Request.CreateResponse(HttpStatusCode.OK, entit);
                    }
                }
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, ex);
            }
        }
    }
}
