/*
 * Wraps a resolution strategy so that a list control can display it, because the control shows the
 * text returned by ToString.
 */
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
    class ResolutionStrategyEntry
    {
        public DuplicateSignalNamesDialog.ResolutionStrategy Strategy { get; private set; }

        public ResolutionStrategyEntry(DuplicateSignalNamesDialog.ResolutionStrategy strategy)
        {
            Strategy = strategy;
        }

        public override string ToString()
        {
            switch (Strategy)
            {
                case DuplicateSignalNamesDialog.ResolutionStrategy.NoSignalNameChange:
                    return Resources.DUPLICATE_SIGNAL_NAME_STRATEGY_NO_RENAME;
                case DuplicateSignalNamesDialog.ResolutionStrategy.ManuallyRenameSignals:
                    return Resources.DUPLICATE_SIGNAL_NAME_STRATEGY_RENAME_MANUALLY;
            }

            // Strategies without a resource text show as an empty entry.
            return string.Empty;
        }
    }
}
