/*
 * Login account holding a name, password, role and mail address.
 */
namespace MedDeliver.Models
{
    public class UserRecord
    {
        public int Id { get; set; }
        public string User_Name { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
        public string Email { get; set; }
    }
}
