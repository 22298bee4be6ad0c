// Plays the iOS app: one screen of the library's controls, with a user's touches, drags and picks.
using System;
using AddressBook;
using AddressBookUI;
using CoreGraphics;
using Shared;
using Shared.IOS.TBL;
using UIKit;
using WebKit;

Application.DesignWidth = 1080;
Application.CurrentWidth = 540;
new BaseViewController();

// The screen: a pull-to-refresh layout holding a slider and a pager.
var screen = new VerticalRefreshScrolViewLayout { Width = 540, Height = 960, IsCanHeaderRefresh = true };
screen.beginHeaderRefreshingAction = () => Console.WriteLine("Screen: refreshing");
var slider = new WaveSeekBarOn { Width = 100, Height = 200, MinValue = 0, MaxValue = 100, ProgressBarUnitSring = "%" };
slider.OnStartTrackingTouchEvent = (s, e) => Console.WriteLine("Slider: drag starts");
slider.OnProgressChangedEvent = (s, progress) => Console.WriteLine($"Slider: progress {progress}");
slider.OnStopTrackingTouchEvent = (s, progress) => Console.WriteLine($"Slider: drag stops at {progress}, wave top at {slider.NowProgressY}");
var pager = new HorizontalPagesLayout { Width = 540, Height = 300 };
pager.PageChange = (layout, page) => Console.WriteLine($"Pager: page {page}");
for (int i = 0; i < 3; i++)
{
    pager.AddChidren(new ImageView { Width = 440, Height = 300 });
}
screen.AddChidren(slider);
screen.AddChidren(pager);
Console.WriteLine($"Screen: slider at Y {slider.Y}, pager at Y {pager.Y}");

// The user drags the slider to 70.
var wave = (RENVETOOnWaveSeekbar)slider.RealView;
wave.MProgressChangedDelegate.OnStartTrackingTouch();
wave.SetProgress(70);
wave.MProgressChangedDelegate.OnStopTrackingTouch(wave.MProgress);

// The user swipes the pager to the second page, then flicks it on to the third.
var pages = (UIScrollView)pager.RealView.Subviews[0];
pages.Drag(new CGPoint(500, 0), false);
pages.Drag(new CGPoint(900, 0), true);

// The user pulls the screen down and lets go; the app ends the refresh.
((UIScrollView)screen.RealView).Drag(new CGPoint(0, -60), false);
screen.endHeaderRefreshing();
Console.WriteLine($"Screen: refreshing {screen.IsHeaderRefreshing}");

// The user picks a contact.
ABAddressBook.AuthorizationStatus = ABAuthorizationStatus.Authorized;
Contacts.ContactAction = (name, phone) => Console.WriteLine($"Contact: {name} {phone}");
Contacts.Open();
((ABPeoplePickerNavigationController)BaseViewController.Instance.PresentedViewController)
    .Pick(new ABPerson("138-0000 1111") { FirstName = "San", LastName = "Zhang" });

// A line chart.
var chart = new MyEchartsViewOn();
chart.ShowWithOptionJsonString("{xAxis: {data: ['Mon', 'Tue', 'Wed']}, yAxis: {}, series: [{type: 'line', data: [3, 5, 4]}]}");
var web = (WKWebView)chart.RealView;
Console.WriteLine($"Chart: page {System.IO.Path.GetFileName(web.Url.Path)}, script {web.EvaluatedScripts[^1]}");
