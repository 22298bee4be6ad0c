// Stand-in for iOS's AddressBookUI contact picker, so that the library runs off the device. None of
// it is iOS: the user's pick or cancel is played by the app's test or example.
using System;
using AddressBook;
using UIKit;

namespace AddressBookUI
{
    public class ABPeoplePickerSelectPerson2EventArgs : EventArgs
    {
        public ABPeoplePickerSelectPerson2EventArgs(ABPerson person)
        {
            Person = person;
        }

        public ABPerson Person { get; }
    }

    public class ABPeoplePickerNavigationController : UIViewController
    {
        public event EventHandler Cancelled;
        public event EventHandler<ABPeoplePickerSelectPerson2EventArgs> SelectPerson2;

        /// <summary>
        /// User's part: the user picks this person.
        /// </summary>
        public void Pick(ABPerson person)
        {
            SelectPerson2?.Invoke(this, new ABPeoplePickerSelectPerson2EventArgs(person));
        }

        /// <summary>
        /// User's part: the user closes the picker without a pick.
        /// </summary>
        public void Cancel()
        {
            Cancelled?.Invoke(this, EventArgs.Empty);
        }
    }
}
