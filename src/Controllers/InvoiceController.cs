/*
 * Web API endpoints for order invoices: list all, get one by Id, add one and overwrite one. Each
 * action uses its own short-lived Database1Entities context and returns data that is already
 * materialized, so it can be serialized after the context is disposed. Failures while adding or
 * updating are caught and returned as 400 carrying the exception.
 */
using MedDeliver.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace MedDeliver.Controllers
{
    public class InvoiceController : ApiController
    {
        /// <summary>
        /// ToList runs the query before the using block disposes the context; an empty table gives
        /// an empty list.
        /// </summary>
        [HttpGet]
        public IEnumerable<OrderInvoice> Getinvoice()
        {
            using (Database1Entities entities = new Database1Entities())
            {
                return entities.OrderInvoices.ToList();
            }
        }





        /// <summary>
        /// Returns 200 with the invoice whose Id matches, otherwise 404 with a message.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage Getinvoice(int id)
        {
            using (Database1Entities entities = new Database1Entities())
            {
                var invoice = entities.OrderInvoices.FirstOrDefault(e => e.Id == id);
                if (invoice != null)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, invoice);
                }
                else
                {
                    return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found");
                }
            }
        }




        /// <summary>
        /// Stores the posted invoice as sent. No field is validated or computed here, so TotalPrice
        /// is whatever the client supplied.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage Postinvoice([FromBody] OrderInvoice invoice)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {



                    entities.OrderInvoices.Add(invoice);
                    entities.SaveChanges();

                    var message = Request.CreateResponse(HttpStatusCode.Created, invoice);
                    // The Id is read after SaveChanges and appended to the request URI to form the
                    // Location header.
                    message.Headers.Location = new Uri(Request.RequestUri + "/" + invoice.Id.ToString());
                    return message;
                }
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, ex);//Exception genrate and show to client side
            }
        }





        /// <summary>
        /// Copies six fields from the body onto the stored invoice; Id and any unlisted properties
        /// keep their stored values, and an unknown Id gives 404.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage Putinvoice(int id, [FromBody] OrderInvoice invoice)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {
                    var entit = entities.OrderInvoices.FirstOrDefault(e => e.Id == id);
                    if (entit == null)
                    {
                        return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found to update");
                    }
                    else
                    {
                        entit.UserName = invoice.UserName;
                        entit.MedicineName = invoice.MedicineName;
                        entit.AmountOfMedicine = invoice.AmountOfMedicine;
                        entit.PricePerOne = invoice.PricePerOne;
                        entit.TotalPrice = invoice.TotalPrice;
                        entit.Date = invoice.Date;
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
