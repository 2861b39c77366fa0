/*
 * Checks a posted user name and password against UserRecords and reports the outcome as a
 * Response_Output holding a message, a two-digit code and a numeric id. The context is disposed
 * right after FirstOrDefault has run the query, and the matched user's role decides which result
 * is returned.
 */
using MedDeliver.Models;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
namespace MedDeliver.Controllers
{
    public class LoginController : ApiController
    {
        /// <summary>
        /// Every return path sets Result, Code and id, so no earlier assignment carries over into a
        /// response.
        /// </summary>
        Response_Output response = new Response_Output();

        [HttpPost]
        public Response_Output Login(UserRecord usr)
        {
            Database1Entities entity = new Database1Entities();
            var user = entity.UserRecords.Where(x => x.User_Name.Equals(usr.User_Name)
                  && x.Password.Equals(usr.Password)).FirstOrDefault();
            entity.Dispose();

            if (user != null)
            {
                // Roles are compared case-sensitively: Admin gives 01 with id 1, Medical gives 02
                // with id 2, and User gives 03 with id 3. Any other role falls to the else of the
                // last check and gives 04 with id 1.
                if (user.Role.Equals("Admin"))
                {
                    response.Result = "Successfully login Admin";//success message
                    response.Code = "01";//success message
                    response.id = 1;// if success then id ==1
                    return response;
                }
                if (user.Role.Equals("Medical"))
                {
                    response.Result = "Successfully login medical";//success message
                    response.Code = "02";//success message
                    response.id = 2;
                    return response;
                }
                if (user.Role.Equals("User"))
                {
                    response.Result = "Successfully login user";//success message
                    response.Code = "03";//success message
                    response.id = 3;
                    return response;
                }
                else
                {
                    response.Result = "No data found";
                    response.Code = "04";
                    response.id = 1;
                    return response;
                }
            }
            else
            {
                // When no row has both the name and the password, the result is code 05, again
                // with id 1.
                response.Result = "unsuccesfull";
                response.Code = "05";
                response.id = 1;
                return response;
            }
        }
    }
}
