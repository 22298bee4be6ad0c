// Stand-in for iOS's AddressBook framework, so that the library runs off the device. None of it is
// iOS: the device's authorization state and the user's answer are set by the app's test or example.
using System;
using System.Linq;
using Foundation;

namespace AddressBook
{
    public enum ABAuthorizationStatus
    {
        NotDetermined,
        Restricted,
        Denied,
        Authorized
    }

    public class ABAddressBook : NSObject
    {
        /// <summary>
        /// User's part: whether the app may read the address book.
        /// </summary>
        public static ABAuthorizationStatus AuthorizationStatus = ABAuthorizationStatus.NotDetermined;

        /// <summary>
        /// User's part: what the user answers when the app asks for access.
        /// </summary>
        public static bool UserGrantsAccess;

        public static ABAuthorizationStatus GetAuthorizationStatus()
        {
            return AuthorizationStatus;
        }

        public static ABAddressBook Create(out NSError error)
        {
            error = null;
            return new ABAddressBook();
        }

        /// <summary>
        /// Asks the user; the answer becomes the authorization state.
        /// </summary>
        public void RequestAccess(Action<bool, NSError> onCompleted)
        {
            AuthorizationStatus = UserGrantsAccess ? ABAuthorizationStatus.Authorized : ABAuthorizationStatus.Denied;
            onCompleted(UserGrantsAccess, null);
        }
    }

    public class ABMultiValueEntry<T>
    {
        public ABMultiValueEntry(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public class ABPerson : NSObject
    {
        private readonly string[] phones;

        public ABPerson(params string[] phones)
        {
            this.phones = phones;
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }

        public ABMultiValueEntry<string>[] GetPhones()
        {
            return phones.Select(phone => new ABMultiValueEntry<string>(phone)).ToArray();
        }
    }
}
