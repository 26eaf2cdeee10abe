using AlphaControlAgent;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

//------------------------------------------------------

//                      AgentTests

//------------------------------------------------------
public class AgentTests
{
    [Fact]
    public void PingPerformsThePendingCommands()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "[[\"Unknown\"],[\"AlphaControlCommandChangeQueryCommandInterval\",\"7000\"]]");
        Agent agent = new Agent(new Uri(path).AbsoluteUri);
        new AlphaControlCommandPing().Perform();
        File.Delete(path);
        Assert.Equal(7000, agent.queryCommandsTimer.Interval);
    }

    [Fact]
    public void ChangeOfIntervalSetsTheTimerOrEndsWithError()
    {
        Agent agent = new Agent("http://localhost:1/");
        Func<string[], AlphaControlCommandPerformer> getPerformer = args => AlphaControlCommandChangeQueryCommandInterval.GetPerformer(new List<string>(args));
        Assert.Null(getPerformer(new[] { "abc" }));
        Assert.Null(getPerformer(new string[0]));
        AlphaControlCommandPerformer performer = getPerformer(new[] { "2000" });
        performer.Perform();
        Assert.Equal(AlphaControlCommandPerformer.PerformerStatus.ended_successfully, performer.status);
        Assert.Equal(2000, agent.queryCommandsTimer.Interval);
        performer = getPerformer(new[] { "0" });
        performer.Perform();
        Assert.Equal(AlphaControlCommandPerformer.PerformerStatus.ended_with_error, performer.status);
    }

    [Fact]
    public void UnansweredServerGivesNoResponse()
    {
        string response;
        Assert.False(new Agent("http://localhost:1/").SendQueryCommandsRequest(2, out response, true));
        Assert.Null(response);
    }
}
