using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace AlphaControlAgent
{
    //------------------------------------------------------

    //                      AlphaControlCommandPing

    //------------------------------------------------------
    public class AlphaControlCommandPing:AlphaControlCommandPerformer
    {
        /// <summary>
        /// Set once through Init; until then Perform does nothing, and no ping is sent.
        /// </summary>
        static Agent agent;
        public static void Init(Agent _agent)
        {
            agent = _agent;
        }

        protected override string GetCommandDescription()
        {
            return "AlphaControlCommandPing";
        }


        public override void Perform()
        {
            if (agent != null)
            {
                string response;
                // The response text is discarded; only the side effect of fetching pending
                // commands matters here.
                agent.SendQueryCommandsRequest(1, out response, true);
            }
        }


    }

    //------------------------------------------------------

    //          AlphaControlCommandChangeQueryCommandInterval

    //------------------------------------------------------
    public class AlphaControlCommandChangeQueryCommandInterval : AlphaControlCommandPerformer
    {
        static Agent agent;
        public static void Init(Agent _agent)
        {
            agent = _agent;
        }

        protected override string GetCommandDescription()
        {
            return "AlphaControlCommandChangeQueryCommandInterval: interval = " + interval_ms.ToString();
        }

        public AlphaControlCommandChangeQueryCommandInterval(int _interval_ms)
        {
            interval_ms = _interval_ms;
        }

        public static AlphaControlCommandChangeQueryCommandInterval GetPerformer(List<string> commandArgs)
        {
            try
            {
                if (commandArgs == null || commandArgs.Count < 1)
                {
                    return null;
                }
                // Int32.Parse throws on non-numeric or out-of-range text such as "abc" or
                // "99999999999"; the catch below logs the arguments and returns null instead of a
                // performer.
                return new AlphaControlCommandChangeQueryCommandInterval(Int32.Parse(commandArgs[0]));
            }
            catch (Exception e)
            {
                string msg = "creating change timer interval from command args";
                // commandArgs is non-null here, because the only throwing path is the parse, which
                // runs after the null check.
                foreach (string s in commandArgs)
                {
                    msg = msg + " " + s;
                }
                _logger.ErrorException(msg, e);
                return null;
            }
        }


        int interval_ms = 5000;
        public override void Perform()
        {
            // Status moves to in-progress before the agent check, so an uninitialised agent ends
            // as an error rather than staying pending.
            status = PerformerStatus.execution_in_progress;
            if (agent == null)
            {
                status = PerformerStatus.ended_with_error;
                return;
            }
            try
            {
                // The interval is passed through unchecked, so zero or negative values reach the
                // agent as given.
                agent.ChangeQueryingCommandsFromACInterval(interval_ms);
            }
            catch (Exception e)
            {
                _logger.ErrorException("performing change timer command", e);
                status = PerformerStatus.ended_with_error;
                return;
            }
            status = PerformerStatus.ended_successfully;
        }

    }


}
