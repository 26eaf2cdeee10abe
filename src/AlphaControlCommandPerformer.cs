using NLog;

namespace AlphaControlAgent
{
    //------------------------------------------------------

    //                      AlphaControlCommandPerformer

    //------------------------------------------------------
    public abstract class AlphaControlCommandPerformer
    {
        public enum PerformerStatus { pending, execution_in_progress, ended_successfully, ended_with_error }

        public PerformerStatus status = PerformerStatus.pending;
        protected static Logger _logger = LogManager.GetCurrentClassLogger();

        protected abstract string GetCommandDescription();

        public abstract void Perform();

        public override string ToString()
        {
            return GetCommandDescription();
        }
    }
}
