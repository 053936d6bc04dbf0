/*
 * Declares the contract for an export plugin. It describes itself through read-only identity,
 * format and file-extension properties. It receives a channel list and optional set-only time or
 * index bounds, then writes a list of data groups through Export. It exposes a StateChanged event
 * for progress reports, and two methods that estimate output size without exporting.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.DataPool;

namespace CALVETIX.IPEmotion.ExportPluginInterface
{
    public interface IExportPlugin
    {
        String ExportID { get; }

        String ExportTypeName { get; }

        bool IsFileBased { get; }

        String[] FileExtensions { get; }

        String OptionsDeclarationFilename { get; }

        String OptionConfigurationFilename { get; }

        ChannelIdentifierList ChannelList { get; set; }

        DateTime? AbsoluteStartTime { set; }

        DateTime? AbsoluteEndTime { set; }

        Double? RelativeStartTime { set; }

        Double? RelativeEndTime { set; }

        Int32? StartIndex { set; }

        Int32? EndIndex { set; }

        void Export(String targetInfo, List<DataGroupBase> dataGroupList, Boolean overwriteFlag, String optionProfile);

        event StateChangedEventHandler StateChanged;

        uint ManufacturerId { get; }

        double GetEstimatedFormatSpecificFileSizeCalculatedFromReference(CALVETIX.IPEmotion.DataPool.DataPool dataPool, double referenceData);

        double GetEstimatedSizeOfDataObjectInFile(DataObject dataObject, Int32 count);
    }

    /// <summary>
    /// Follows the usual sender plus EventArgs handler shape, so subscribers read message, code and
    /// progress from StateChangedEventArgs.
    /// </summary>
    public delegate void StateChangedEventHandler(Object sender, StateChangedEventArgs e);
}
