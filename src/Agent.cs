using Newtonsoft.Json;
using NLog;
using NLog.Config;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace AlphaControlAgent
{
    //------------------------------------------------------

    //                      Agent

    //------------------------------------------------------
    public class Agent
    {
        static Logger _logger = LogManager.GetCurrentClassLogger();
        string serverUrl;
        public System.Timers.Timer queryCommandsTimer = new System.Timers.Timer(5000);

        public Agent(string _serverUrl)
        {
            serverUrl = _serverUrl;
            AlphaControlCommandPing.Init(this);
            AlphaControlCommandChangeQueryCommandInterval.Init(this);
            queryCommandsTimer.Elapsed += (sender, e) =>
            {
                string response;
                SendQueryCommandsRequest(1, out response, true);
            };
        }

        public void ChangeQueryingCommandsFromACInterval(int interval_ms)
        {
            queryCommandsTimer.Interval = interval_ms;
        }

        public bool SendQueryCommandsRequest(int attempts, out string response, bool performCommands)
        {
            response = null;
            for (int attempt = 0; attempt < attempts && response == null; attempt++)
            {
                try
                {
                    response = new WebClient().DownloadString(serverUrl);
                }
                catch (Exception e)
                {
                    _logger.ErrorException("querying commands from " + serverUrl, e);
                }
            }
            if (response == null)
            {
                return false;
            }
            if (performCommands)
            {
                foreach (List<string> command in JsonConvert.DeserializeObject<List<List<string>>>(response))
                {
                    AlphaControlCommandPerformer performer = null;
                    if (command[0] == "AlphaControlCommandPing")
                    {
                        performer = new AlphaControlCommandPing();
                    }
                    else if (command[0] == "AlphaControlCommandChangeQueryCommandInterval")
                    {
                        performer = AlphaControlCommandChangeQueryCommandInterval.GetPerformer(command.GetRange(1, command.Count - 1));
                    }
                    else
                    {
                        _logger.Error("unknown command " + command[0]);
                    }
                    if (performer != null)
                    {
                        performer.Perform();
                        _logger.Info(performer + ": " + performer.status);
                    }
                }
            }
            return true;
        }

        static void Main(string[] args)
        {
            SimpleConfigurator.ConfigureForConsoleLogging(LogLevel.Info);
            Agent agent = new Agent(args.Length > 0 ? args[0] : "http://localhost:8080/");
            agent.queryCommandsTimer.Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
