/*
 * Web API endpoints for the medical store list: list all stores, get one by Id, add one and
 * overwrite one, each on its own Database1Entities context. The emergency endpoints check orders
 * against these rows by StoreNames and use their OwnerName and E_mail.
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
    public class MedListController : ApiController
    {
        /// <summary>
        /// ToList materializes every store before the context is disposed.
        /// </summary>
        [HttpGet]
        public IEnumerable<MedicalStoreList> Getlist()
        {
            using (Database1Entities entities = new Database1Entities())
            {
                return entities.MedicalStoreLists.ToList();
            }
        }

    


/// <summary>
/// Returns 200 with the store for this Id, or 404 when none exists.
/// </summary>
[HttpGet]
        public HttpResponseMessage Getlist(int id)
        {
            using (Database1Entities entities = new Database1Entities())
            {

                
                var store = entities.MedicalStoreLists.FirstOrDefault(e => e.Id == id);
                if (store != null)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, store);
                }
                else
                {
                    return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found");
                }
            }
        }


        /// <summary>
        /// Adds the posted store without checks. The emergency lookups by StoreNames or OwnerName
        /// take the first match, so a duplicate name resolves to a single row.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage Postlist([FromBody]MedicalStoreList list)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                { 
                    
                   

                    entities.MedicalStoreLists.Add(list);
                    entities.SaveChanges();

                    var message = Request.CreateResponse(HttpStatusCode.Created, list);
                    // Location is the request URI plus the Id read after SaveChanges.
                    message.Headers.Location = new Uri(Request.RequestUri + "/" + list.Id.ToString());
                    return message;
                }
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, ex);//Exception genrate and show to client side
            }
        }





        /// <summary>
        /// Overwrites ten store fields with the body's values and leaves Id unchanged. An unknown
        /// Id gives 404, and any failure gives 400 carrying the exception.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage Putlist(int id, [FromBody] MedicalStoreList list)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {
                    var entit = entities.MedicalStoreLists.FirstOrDefault(e => e.Id == id);
                    if (entit == null)
                    {
                        return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found to update");
                    }
                    else
                    {
                        // Emergencies rows match stores by name and are not updated here, so
                        // renaming a store means its existing orders no longer match it.
                        entit.StoreNames = list.StoreNames;
                        entit.OwnerName = list.OwnerName;
                        entit.LicenseNumber = list.LicenseNumber;
                        entit.LicenseOwnerName = list.LicenseOwnerName;
                        entit.E_mail = list.E_mail;
                        entit.TimeAvailability = list.TimeAvailability;
                        entit.ContactNo = list.ContactNo;
                        entit.OrderDuration = list.OrderDuration;
                        entit.StoreLocation = list.StoreLocation;
                        entit.DeliveryLocation = list.DeliveryLocation;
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
