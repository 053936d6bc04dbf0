/*
 * Checks that the login refusal for an unknown user names that user.
 */
using CALVETIX.IPEmotion.Base;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.Base
{
    [Collection("ApplicationSettings")]
    public class UserLoginTests
    {
        [Fact]
        public void UnknownUserIsNamedInTheRefusal()
        {
            TestWorkspace.Open();
            UserAdministration.LoadUserAdministration();

            string reason = Assert.Throws<UserAdministration.UserAdministrationException>(() => UserAdministration.LoginUser("Nobody", "pw")).Message;

            Assert.Contains("Nobody", reason);
            // The user name must be filled into the message, with no format placeholder left over.
            Assert.DoesNotContain("{0}", reason);
        }
    }
}
