/*
 * Checks that the web-view chart loads its page and then sends the option JSON through
 * loadEcharts, and that loading another page sends the last options again.
 */
using System.IO;
using Shared;
using WebKit;
using Xunit;

public class MyEchartsViewOnTests
{
    private const string Options = "{series: [{type: 'line', data: [1, 2]}]}";

    [Fact]
    public void PageLoadsThenTheOptionsAreSent()
    {
        var chart = new MyEchartsViewOn();
        var web = (WKWebView)chart.RealView;

        chart.ShowWithOptionJsonString(Options);

        Assert.Equal("echartsNew.html", Path.GetFileName(web.Url.Path));
        // The bare loadEcharts() runs when the page finishes loading, before the call that carries
        // the options.
        Assert.Equal(new[] { "loadEcharts()", "loadEcharts(" + Options + ")" }, web.EvaluatedScripts);
    }

    [Fact]
    public void AnotherPageGetsTheLastOptionsAgain()
    {
        var chart = new MyEchartsViewOn();
        var web = (WKWebView)chart.RealView;
        chart.ShowWithOptionJsonString(Options);

        chart.HtmlPathName = "echarts";

        Assert.Equal("echarts.html", Path.GetFileName(web.Url.Path));
        Assert.Equal("loadEcharts(" + Options + ")", web.EvaluatedScripts[^1]);
        // Only one script follows the second load: the stored options.
        Assert.Equal(3, web.EvaluatedScripts.Count);
    }
}
