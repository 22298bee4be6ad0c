/*
 * Drives the contacts picker through its authorization states and checks what reaches
 * Contacts.ContactAction. A picked person yields a name and a phone with its separators removed,
 * while a refusal or a cancel yields (null, null).
 */
using AddressBook;
using AddressBookUI;
using Shared;
using Xunit;

public class ContactsTests
{
    /// <summary>
    /// Stays null until the callback runs, so a pass against (null, null) proves a call arrived.
    /// </summary>
    private (string name, string phone)? got;
    private readonly BaseViewController controller = new BaseViewController();

    public ContactsTests()
    {
        // xUnit builds a new instance for each test, so each test rebinds the static callback to
        // its own field.
        Contacts.ContactAction = (name, phone) => got = (name, phone);
    }

    private ABPeoplePickerNavigationController Picker => (ABPeoplePickerNavigationController)controller.PresentedViewController;

    [Fact]
    public void AuthorizedUserPicksAPerson()
    {
        ABAddressBook.AuthorizationStatus = ABAuthorizationStatus.Authorized;

        Contacts.Open();
        // Last name, a space, then first name. The dashes and spaces in 138-0000 1111 are dropped,
        // giving 13800001111.
        Picker.Pick(new ABPerson("138-0000 1111") { FirstName = "San", LastName = "Zhang" });

        Assert.Equal(("Zhang San", "13800001111"), got);
    }

    [Fact]
    public void AccessIsAskedOnceThenGrantedOrRefused()
    {
        ABAddressBook.AuthorizationStatus = ABAuthorizationStatus.NotDetermined;
        ABAddressBook.UserGrantsAccess = false;
        Contacts.Open();
        Assert.Equal((null, null), got);
        Assert.Null(controller.PresentedViewController);

        // Cleared so the next assertion can pass only if the second Open reports again.
        got = null;
        Contacts.Open();
        Assert.Equal((null, null), got);

        ABAddressBook.AuthorizationStatus = ABAuthorizationStatus.NotDetermined;
        ABAddressBook.UserGrantsAccess = true;
        Contacts.Open();
        Assert.NotNull(Picker);
    }

    [Fact]
    public void CancelGivesNothing()
    {
        ABAddressBook.AuthorizationStatus = ABAuthorizationStatus.Authorized;

        Contacts.Open();
        Picker.Cancel();

        Assert.Equal((null, null), got);
    }

    [Fact]
    public void FirstNameAloneAndFirstNonEmptyPhone()
    {
        ABAddressBook.AuthorizationStatus = ABAuthorizationStatus.Authorized;

        Contacts.Open();
        // The empty first phone is skipped, and a lone first name carries no stray space.
        Picker.Pick(new ABPerson("", "139 1234-5678") { FirstName = "San" });

        Assert.Equal(("San", "13912345678"), got);
    }
}
