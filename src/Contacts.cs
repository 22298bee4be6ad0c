/*
 * Lets the user pick a contact from the address book and reports the chosen name and first phone
 * number through ContactAction, asking for address book permission first if it has not yet been
 * decided. Every outcome other than a selection, including denial and cancel, reports (null,
 * null).
 */
using System;
using AddressBook;
using AddressBookUI;
using Foundation;

namespace Shared
{
    //联系人获取
    public static class Contacts
    {
        public static Action<string, string> ContactAction;

        public static void Open()
        {
            // Denied and Restricted fall through to the last branch and report (null, null)
            // without showing anything.
            var authStatus = ABAddressBook.GetAuthorizationStatus();
            if (authStatus == ABAuthorizationStatus.NotDetermined)
            {
                NSError err = null;
                ABAddressBook addressBook = ABAddressBook.Create(out err);
                addressBook.RequestAccess(delegate (bool granted, NSError accessError)
                {
                    // UIKit presentation must happen on the main thread, so the access callback is
                    // handed to Application.RunOnMainThread before anything is shown.
                    Application.RunOnMainThread(() =>
                    {
                        if (granted)
                        {
                            var picker = new ABPeoplePickerNavigationController();

                            // Each Open builds a fresh picker, so the handlers are attached once
                            // per picker.
                            picker.Cancelled += Picker_Cancelled;
                            picker.SelectPerson2 += Picker_SelectPerson2;

                            BaseViewController.Instance.PresentViewController(picker, true, null);
                        }
                        else
                        {
                            ContactAction?.Invoke(null, null);
                        }
                    });
                });
            }
            else if (authStatus == ABAuthorizationStatus.Authorized)
            {
                var picker = new ABPeoplePickerNavigationController();

                picker.Cancelled += Picker_Cancelled;
                picker.SelectPerson2 += Picker_SelectPerson2;

                BaseViewController.Instance.PresentViewController(picker, true, null);
            }
            else
            {
                ContactAction?.Invoke(null, null);
            }
        }

        private static void Picker_SelectPerson2(object sender, ABPeoplePickerSelectPerson2EventArgs e)
        {
            var person = e.Person;
            string phone = "";
            // Only the first non-empty number is kept; if there is none, phone stays empty while
            // the name is still reported.
            foreach (var item in person.GetPhones())
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    // Hyphens become spaces and then all spaces are removed, so "138-0000 1111"
                    // becomes "13800001111".
                    phone = item.Value.Replace("-", " ").Replace(" ", "");
                    break;
                }
            }
            // A null first or last name concatenates as empty and Trim drops the leftover space,
            // so a contact with only a last name gives just that name.
            ContactAction?.Invoke((person.LastName + " " + person.FirstName).Trim(' '), phone);
        }

        private static void Picker_Cancelled(object sender, EventArgs e)
        {
            ContactAction?.Invoke(null, null);
        }

    }
}
