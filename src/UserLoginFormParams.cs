namespace monitor
{
    /// <summary>
    /// User is a string of PchkSettings.GenerateUserString; ":" stands for none.
    /// </summary>
    public class UserLoginFormParams
    {
        private string user;

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        public UserLoginFormParams(string user)
        {
            this.user = user;
        }
    }
}
