/*
 * Web API endpoints for the medicines catalogue: list all, get one by Id, add one and overwrite
 * one. Each action runs on its own Database1Entities context, disposed when the action returns.
 * Reads are materialized before disposal, and failures on add or update are returned as 400
 * carrying the exception.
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
    public class MedicinesController : ApiController
    {
        /// <summary>
        /// ToList loads every row before the context closes.
        /// </summary>
        [HttpGet]
        public IEnumerable<MedicinesList> Getmed()
        {
            using (Database1Entities entities = new Database1Entities())
            {
                return entities.MedicinesLists.ToList();
            }
        }





        /// <summary>
        /// Returns 200 with the medicine whose Id matches, otherwise 404.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage Getmed(int id)
        {
            using (Database1Entities entities = new Database1Entities())
            {
                var med = entities.MedicinesLists.FirstOrDefault(e => e.Id == id);
                if (med != null)
                {
                    return Request.CreateResponse(HttpStatusCode.OK, med);
                }
                else
                {
                    return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found");
                }
            }
        }




        /// <summary>
        /// Adds the posted item unchanged; after SaveChanges, its Id is appended to the request URI
        /// for the Location header.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage Postmed([FromBody] MedicinesList med)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {
                   


                    entities.MedicinesLists.Add(med);
                    entities.SaveChanges();

                    var message = Request.CreateResponse(HttpStatusCode.Created, med);
                    message.Headers.Location = new Uri(Request.RequestUri + "/" + med.Id.ToString());
                    return message;
                }
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, ex);//Exception genrate and show to client side
            }
        }





        /// <summary>
        /// Copies name, weight, company, quantity, price and type onto the stored row. The Id stays
        /// as stored, and a missing Id gives 404.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage Putmed(int id, [FromBody] MedicinesList med)
        {
            try
            {
                using (Database1Entities entities = new Database1Entities())
                {
                    var entit = entities.MedicinesLists.FirstOrDefault(e => e.Id == id);
                    if (entit == null)
                    {
                        return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Employee with Id " + id.ToString() + " not found to update");
                    }
                    else
                    {
                        entit.MedicineName = med.MedicineName;
                        entit.MedicineWeight = med.MedicineWeight;
                        entit.MedicineCompany = med.MedicineCompany;
                        entit.Quantity = med.Quantity;
                        entit.Price = med.Price;
                        entit.Type = med.Type;
                        // SaveChanges writes the fields changed on the tracked entity, which is
                        // then returned with 200.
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
