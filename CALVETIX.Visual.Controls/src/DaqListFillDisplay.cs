using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CALVETIX.Acquisition.Model;
using CALVETIX.Visual.Controls.Properties;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace CALVETIX.Visual.Controls
{
   /// <summary>
   ///    User control to display a rough estimate of the actual packet fill for the current setup in iPEHost for a definite DAQ
   ///    list.
   /// </summary>
   public class DaqListFillDisplay : XtraUserControl, ISkinAdaption, IToolTipController
   {
      private const int UnusedBytesColor = -1000;
      private const int HeaderBytesBrush = -1001;
      private const int SplitSignalFillColor = -1002;
      private const int PaddingByteBrush = -1003;
      private const int MinByteWidthInDisplay = 20;
      private const int MinByteHeightInDisplay = 20;
      private const int TextMarginLeftRight = 1;
      private const int TextMarginTop = 2;

      private readonly Brush headerBytesBrush = new HatchBrush(HatchStyle.DiagonalCross, Color.Black, Color.White);
      private readonly Brush paddingBytesBrush = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.Black, Color.White);

      private readonly List<Color> signalColorList = new List<Color>
      {
         Color.LightCoral,
         Color.LightGreen,
         Color.LightSkyBlue,
         Color.Khaki,
         Color.PaleTurquoise,
         Color.Plum
      };

      private readonly Brush signalNameBrush = new SolidBrush(Color.Black);
      private readonly List<SignalSpec> signals = new List<SignalSpec>();
      private readonly List<RowEntry> rows = new List<RowEntry>();

      private Pen cellBorderPen;
      private Font columnHeaderFont;
      private const int ColumnHeaderTextPadding = 3;
      private int additionalCellPadding;
      private int colorIndex;

      private CellInfo[,] cellInfos;
      private IContainer components;
      private IPETable ipeGrid1;
      private IPETableView ipeGridView1;

      private Dictionary<string, int> SignalColors = new Dictionary<string, int>();


      public DaqListFillDisplay() {
         InitializeComponent();
      }

      public virtual void AdaptToSkin(Skin currentSkin) {
         var currentGridSkin = GridSkins.GetSkin(LookAndFeel);
         SkinElement skinGridLine = currentGridSkin[GridSkins.SkinGridLine];
         Color color;
         if (skinGridLine != null)
         {
            color = skinGridLine.Color.BackColor;
            if (color.IsEmpty || color.Equals(Color.Transparent))
               color = currentSkin.TranslateColor(SystemColors.ControlText);
         }
         else
            color = Color.DarkGray;
         cellBorderPen = new Pen(color);
         SkinElement skinHeader = currentGridSkin[GridSkins.SkinHeader];
         columnHeaderFont = new Font(Appearance.Font, skinHeader.Color.FontBold ? FontStyle.Bold : FontStyle.Regular);

         Color colorControl = currentSkin.TranslateColor(SystemColors.Control);
         BackColor = colorControl;
         foreach (Control ctrl in Controls)
            if (ctrl.GetType().GetInterface(nameof(ISkinAdaption)) != null)
               ((ISkinAdaption)ctrl).AdaptToSkin(currentSkin);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public void InitToolTipController(IPEToolTipController controller) {
         foreach (Control ctrl in Controls)
            if (ctrl.GetType().GetInterface(nameof(IToolTipController)) != null)
               ((IToolTipController)ctrl).InitToolTipController(controller);
      }


      // Device
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public int DtoSizeMax { get; set; }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public int MaxDataBytesPerDto { get; set; }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public int MaxDataBytesOfFirstDto { get; set; }

      // DAQ list
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public int MaxOdtEntries { get; set; }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public byte MaxOdt { get; set; }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DefaultValue(1)]
      public byte GranularityOdtEntrySizeDaq { get; set; }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public bool DaqPackedModeSupported { get; set; }

      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public ushort DaqPackedModeSampleCount { get; set; }


      private int CellWidth { get; set; }

      private int CellHeight { get; set; }


      /// <summary>
      /// Signals are laid out in the order they are added; UpdateDisplay must be called to redraw.
      /// </summary>
      public void AddDtoSignal(IDtoSignalListEntry entry) {
         SignalSpec signal = new SignalSpec(entry);
         signals.Add(signal);
      }

      public void ClearSignalList() {
         signals.Clear();
      }

      public void UpdateDisplay(bool signalsRejected) {
         Font font = CalculateCellWidth();

         // prepare display grid
         ipeGrid1.DataSource = null;
         ipeGridView1.Columns.Clear();

         // One column per DTO byte and one row per ODT; every RowEntry starts with a protocol-byte
         // label for each protocol column.
         GridColumn[] columns = new GridColumn[DtoSizeMax];
         for (int i = 0; i < DtoSizeMax; ++i)
         {
            IPEGridColumn column = new IPEGridColumn
            {
               Width = CellWidth,
               VisibleIndex = i,
               Caption = i.ToString(CultureInfo.InvariantCulture),
               UnboundType = UnboundColumnType.Integer,
               FieldName = "Byte" + i.ToString(CultureInfo.InvariantCulture)
            };
            columns[i] = column;
         }

         ((RALVAZATableColumnCollection)ipeGridView1.Columns).AddRangeBulk(columns);

         rows.Clear();
         for (int row = 0; row < MaxOdt; ++row)
         {
            rows.Add(new RowEntry());
            if (row == 0)
               for (int iColumn = 0; iColumn < DtoSizeMax - MaxDataBytesOfFirstDto; ++iColumn)
                  rows[0].SignalNames.Add(Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_BYTE_USED_BY_PROTOCOL);
            else
               for (int iColumn = 0; iColumn < DtoSizeMax - MaxDataBytesPerDto; ++iColumn)
                  rows[row].SignalNames.Add(Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_BYTE_USED_BY_PROTOCOL);
         }

         List<string> rowCaptions = new List<string>();
         for (int i = 0; i < MaxOdt; ++i)
            rowCaptions.Add(i.ToString(CultureInfo.InvariantCulture));
         ipeGridView1.SetRowCaptions(rowCaptions);

         // Rebuilt on each update; the grid must have no rows until it is done, so the data source
         // is set last.
         cellInfos = new CellInfo[MaxOdt, DtoSizeMax];
         for (int row = 0; row < MaxOdt; ++row)
            for (int column = 0; column < DtoSizeMax; ++column)
               cellInfos[row, column] = new CellInfo();

         colorIndex = 0;

         if (DaqPackedModeSupported)
         {
            SignalSpec prevSignal = null;
            foreach (SignalSpec signal in signals)
            {
               // Consecutive entries with the same first name share one colour slot; an entry with
               // the same name later, after another name, reuses the stored slot.
               if (prevSignal == null || !prevSignal.SignalNames[0].Equals(signal.SignalNames[0]))
               {
                  // SignalColors is never cleared, so a name keeps the colour it got on its first
                  // display; only names not seen before take the next index.
                  if (!SignalColors.ContainsKey(signal.SignalNames[0]))
                  {
                     SignalColors.Add(signal.SignalNames[0], colorIndex);
                     colorIndex = colorIndex < signalColorList.Count - 1 ? colorIndex + 1 : 0;
                  }
                  prevSignal = signal;
               }
            }
         }

         SetupDtoBytes(font);

         if (signalsRejected)
         {
            // add rejection info if there are are empty cells left in one of the ODTs
            for (int iRow = 0; iRow < MaxOdt; ++iRow)
            {
               IList<string> strings = rows[iRow].SignalNames;
               // Only rows with fewer labels than bytes get reasons; labels are appended after the
               // last one, so the reasons fill the trailing cells.
               if (strings.Count < DtoSizeMax)
               {
                  // Check if there are any occupied bytes... this is not the case if the ODT got cut off at the beginning
                  // due to too many bytes used by protocol so skip that
                  int nFilled = 0;
                  // Counts signal entries by their first byte (ByteIndex 0). Padding bytes also
                  // have ByteIndex 0 but no SignalName, so they are not counted.
                  for (int iColumn = 0; iColumn < DtoSizeMax; ++iColumn)
                     if (!string.IsNullOrEmpty(cellInfos[iRow, iColumn].SignalName) &&
                         cellInfos[iRow, iColumn].ByteIndex == 0)
                        ++nFilled;
                  if (nFilled != 0)
                  {
                     do
                     {
                        // If the entry count equals MaxOdtEntries the limit explains the gap;
                        // otherwise a split fill in the last byte or a missing matching signal
                        // does.
                        string rejectionReason =
                           nFilled == MaxOdtEntries ? Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_ODT_MAX_ENTRIES_REACHED :
                           // packed model: We cut the end padding instead of trying to find matching signal if there are not enough bytes remaining
                           // To prevent messing  up the packed mode fill we will need to modify the signal addition step to look for
                           // "splittable"(meaning division by 2, 3, 4, ...) signals and split them properly now
                           cellInfos[iRow, DtoSizeMax - 1].ColorIndex == SplitSignalFillColor
                              ? Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_FILL_BYTE_FOR_SPLIT_SIGNAL
                              : Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_NO_MATCHING_SIGNAL_FOUND;
                        strings.Add(rejectionReason);
                     } while (strings.Count < DtoSizeMax);
                  }
               }
            }
         }

         ipeGrid1.DataSource = rows;
      }

      private void SetupDtoBytes(Font font) {
         int iRow = 0;
         if (iRow >= MaxOdt)
            return;

         int freeBytes = SetupDtoProtocolBytes(iRow);

         int packedCount = MaxOdtEntries;
         if (DaqPackedModeSupported)
            packedCount *= DaqPackedModeSampleCount;

         SignalSpec prevSignal = null;
         bool nextOdtSignalIsSplitPart = false;
         foreach (SignalSpec signal in signals)
         {
            // In some rare cases the display will lag behind the actual fill by one(this is not a bug its a simplification)
            // This will happen if a split line ends with an entire ODT cut off like:
            // ORG 30 31 40 41 50 50 51  //  should be: ORG 30 31 40 41 50 51 52 53
            // 00 01 02 03 04 05 06 07   //             00 01 02 03 04 05 06 07
            // 30 -- -- -- -- -- -- --   //             30 32 33 42 43 44 45 46
            // 31 32 33 -- -- -- -- --   //             31 34 35 36 37 52 53 00
            // 40 42 43 44 45 46 -- --   //             40 -- -- -- -- -- -- --
            // 41 -- -- -- -- -- -- --   //             41 -- -- -- -- -- -- --
            // 50 00 -- -- -- -- -- --   //             50 51 -- -- -- -- -- --
            // 51 52 53 -- -- -- -- --   //             52 00 -- -- -- -- -- --
            if (!nextOdtSignalIsSplitPart)
               nextOdtSignalIsSplitPart = prevSignal != null && (!prevSignal.IsSplit || prevSignal.IsSplitLastPart) &&
                                          prevSignal.SignalNames[0].Equals(signal.SignalNames[0]);
            else
               nextOdtSignalIsSplitPart = false;
            prevSignal = signal;

            // Close the current ODT when the entry does not fit or the entry budget is spent; the
            // rest of the row is marked unused or split fill and the next row gets its protocol
            // bytes.
            if (signal.OdtEntrySize > freeBytes || packedCount < 1)
            {
               SetupDtoUnusedBytes(iRow, freeBytes, signal.IsSplit);
               // iRow may reach MaxOdt; the helpers return early for such rows and the check below
               // stops the loop.
               ++iRow; // we may be out of range here!
               packedCount = MaxOdtEntries;
               if (DaqPackedModeSupported)
                  packedCount *= DaqPackedModeSampleCount;
               freeBytes = SetupDtoProtocolBytes(iRow);
            }

            if (iRow >= MaxOdt)
               break;

            // A true result means this ODT is closed, either because it is full or because a
            // non-final split part ends it, so the next signal starts on a new row.
            if (AddDataTransferObject(signal, ref freeBytes, iRow, font, nextOdtSignalIsSplitPart))
            {
               SetupDtoUnusedBytes(iRow, freeBytes, signal.IsSplit);
               ++iRow; // we may be out of range here!
               packedCount = MaxOdtEntries;
               if (DaqPackedModeSupported)
                  packedCount *= DaqPackedModeSampleCount;
               // The --packedCount below belongs to the ODT just closed, so compensate for it in the new one.
               ++packedCount;
               freeBytes = SetupDtoProtocolBytes(iRow);
            }

            // One entry budget is used per signal; in packed mode the budget is MaxOdtEntries
            // times DaqPackedModeSampleCount.
            --packedCount;
            // collect all parts of the split signal before increasing the color index for packed mode
            if (!signal.IsSplit || signal.IsSplitLastPart)
               colorIndex = colorIndex < signalColorList.Count - 1 ? colorIndex + 1 : 0;
         }

         while (iRow < MaxOdt)
         {
            SetupDtoUnusedBytes(iRow, freeBytes, false);
            ++iRow;
            freeBytes = SetupDtoProtocolBytes(iRow);
         }
      }

      private int SetupDtoProtocolBytes(int row) {
         if (row >= MaxOdt)
            return 0;

         // The first ODT uses MaxDataBytesOfFirstDto, every later one MaxDataBytesPerDto, both
         // capped at DtoSizeMax. Example: DtoSizeMax 8 and 7 data bytes leave column 0 as protocol
         // byte.
         int freeBytes = row == 0 ? MaxDataBytesOfFirstDto : MaxDataBytesPerDto;
         if (freeBytes > DtoSizeMax)
            freeBytes = DtoSizeMax;
         if (freeBytes != DtoSizeMax)
            for (int column = 0; column < DtoSizeMax - freeBytes; ++column)
               cellInfos[row, column].ColorIndex = HeaderBytesBrush;

         return freeBytes;
      }

      private void SetupDtoUnusedBytes(int row, int bytesFree, bool signalSplit) {
         if (row >= MaxOdt)
            return;

         // for split signals we simply leave a red fill at the end no need to save space
         for (int column = DtoSizeMax - bytesFree; column < DtoSizeMax; ++column)
            cellInfos[row, column].ColorIndex = signalSplit ? SplitSignalFillColor : UnusedBytesColor;
      }

      private Font CalculateCellWidth() {
         Size minTextSize = new Size(MinByteWidthInDisplay, MinByteHeightInDisplay);
         // Header text
         string headerColumnText = DtoSizeMax.ToString(CultureInfo.InvariantCulture);
         Font headerFont = columnHeaderFont ?? ipeGridView1.Appearance.HeaderPanel.Font;
         Size headerSize = TextRenderer.MeasureText(headerColumnText, headerFont, minTextSize,
                                                    TextFormatFlags.Default);

         // Each of width and height uses the measured size only if it plus the header padding
         // exceeds the 20 px minimum; the cell is square, using the largest of header width, text
         // width and text height, plus padding.
         int cellWidth = headerSize.Width + ColumnHeaderTextPadding > MinByteWidthInDisplay
                            ? headerSize.Width
                            : MinByteWidthInDisplay;
         // generate grid font size adapted text based only on overall DTO size
         string exampleFontString = "M…\r\nM";
         Font focusedCellFont = columnHeaderFont ?? ipeGridView1.Appearance.FocusedCell.Font;
         Size fontSize = TextRenderer.MeasureText(exampleFontString, focusedCellFont, minTextSize,
                                                  TextFormatFlags.Default);
         int textWidth = fontSize.Width + ColumnHeaderTextPadding > MinByteWidthInDisplay
                            ? fontSize.Width
                            : MinByteWidthInDisplay;
         int textHeight = fontSize.Height + ColumnHeaderTextPadding > MinByteHeightInDisplay
                             ? fontSize.Height
                             : MinByteHeightInDisplay;
         
         // Combine and finally take the maximum from user defined font setting and actual system font setting
         if (textWidth > cellWidth)
            cellWidth = textWidth;
         if (textHeight > cellWidth)
            cellWidth = textHeight;

         CellWidth = cellWidth + ColumnHeaderTextPadding;
         CellHeight = CellWidth;

         // adapt row height in case user selected a font which doesn't fit into the small cells
         ipeGridView1.RowHeight =
            (int)Math.Ceiling(CellWidth * 8.25 / focusedCellFont.Size);


         SkinHeaderObjectPainter painter =
            WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
         // In touch mode the skin header margins grow; the extra height widens cells, and half of
         // it pads the text on each side.
         int deltaTouchMode = painter != null && WindowsFormsSettings.TouchUIMode == TouchUIMode.True
                                 ? painter.Element.ActualInfo.TouchContentMargins.Height -
                                   painter.Element.ActualInfo.ContentMargins.Height
                                 : 0;

         CellWidth += deltaTouchMode;
         additionalCellPadding = deltaTouchMode / 2;
         return focusedCellFont;
      }

      private int CellsInnerWidth(int bytes) {
         // Usable text width across a span of bytes, minus the left and right padding. Example:
         // CellWidth 23, 4 bytes, padding 1 gives 90.
         return CellWidth * bytes - 2 * CellPaddingLeft;
      }

      private int CellPaddingLeft => TextMarginLeftRight + additionalCellPadding;

      private int CellPaddingTop => TextMarginTop + additionalCellPadding;

      private bool AddDataTransferObject(SignalSpec matchingSignal, ref int bytesFree, int r, Font font,
                                         bool useAlternateColor) {
         // check back to back padding to next alignment
         int usedBytes = DtoSizeMax - bytesFree;
         // Bytes needed to reach the next multiple of GranularityOdtEntrySizeDaq; the outer modulo
         // turns a full step into zero. Example: granularity 4 with 6 used bytes gives (4 - 2) % 4
         // = 2, with 8 used bytes gives (4 - 0) % 4 = 0. A granularity of 0 throws here.
         int paddingBytes = (GranularityOdtEntrySizeDaq - usedBytes % GranularityOdtEntrySizeDaq) %
                            GranularityOdtEntrySizeDaq;
         string multiLineString;

         // back to back ungranularity... append padding
         if (paddingBytes > 0)
            for (int iPad = 0; iPad < paddingBytes; ++iPad)
            {
               cellInfos[r, DtoSizeMax - bytesFree + iPad].ColorIndex = PaddingByteBrush;
               cellInfos[r, DtoSizeMax - bytesFree + iPad].SignalBytes = 0;
               cellInfos[r, DtoSizeMax - bytesFree + iPad].ByteIndex = 0;
               rows[r].SignalNames.Add(Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_PADDING_BYTE);
            }

         bytesFree -= paddingBytes;
         // Reused for the signal's own alignment bytes at the start of its entry: entry size minus
         // signal size, clamped at zero. Example: entry size 4 and signal size 2 give 2 hatched
         // bytes followed by 2 signal bytes.
         paddingBytes = matchingSignal.OdtEntrySize - matchingSignal.SignalSize;
         if (paddingBytes < 0)
            paddingBytes = 0;

         // construct multiline string from all signal names with 2+ signals
         multiLineString = string.Empty;
         foreach (string signalName in matchingSignal.SignalNames)
         {
            if (!string.IsNullOrEmpty(multiLineString))
               multiLineString += "\r\n";
            multiLineString += signalName;
         }

         string allSignalNames = string.Empty;
         if (matchingSignal.SignalNames.Count > 1)
            allSignalNames = multiLineString;
         else
         {
            // check if text fits end for end into the desired byte span
            Size textSize = new Size(CellsInnerWidth(matchingSignal.OdtEntrySize), CellHeight);
            Size fit = TextRenderer.MeasureText(matchingSignal.SignalNames[0], font, textSize,
                                                TextFormatFlags.Default);
            if (fit.Width > textSize.Width)
               allSignalNames = multiLineString;
         }

         usedBytes = DtoSizeMax - bytesFree;
         // fill colors and save entries for padding bytes...
         for (int i = 0; i < matchingSignal.OdtEntrySize; ++i)
         {
            if (DaqPackedModeSupported)
            {
               colorIndex = SignalColors[matchingSignal.SignalNames[0]];
               // Negative values -(index + 1) mark alignment bytes in the signal's own colour, so
               // index 0 becomes -1 and never collides with the special codes from -1000 down;
               // CustomDrawCell maps them back with -value - 1.
               cellInfos[r, usedBytes + i].ColorIndex =
                  (i < paddingBytes) ? -(colorIndex + 1) : colorIndex;
               cellInfos[r, usedBytes + i].UseAlternateColor = useAlternateColor;
            }
            else
               cellInfos[r, usedBytes + i].ColorIndex =
                  (i < paddingBytes) ? -(colorIndex + 1) : colorIndex;

            cellInfos[r, usedBytes + i].SignalBytes = i < paddingBytes ? 0 : matchingSignal.OdtEntrySize;
            cellInfos[r, usedBytes + i].ByteIndex = i < paddingBytes ? 0 : i;
            rows[r].SignalNames.Add(i < paddingBytes
                                       ? Resources.TOOL_TIP_DAQ_LIST_FILL_INFO_PADDING_BYTE
                                       : allSignalNames);
         }

         SetSignalDisplayString(r, matchingSignal, bytesFree, font);
         bytesFree -= matchingSignal.OdtEntrySize;

         // for split signals we do not fill in the blank space at the end of a ODT
         if (matchingSignal.IsSplit && !matchingSignal.IsSplitLastPart)
            return true;

         // A signal that uses the last free byte also ends the ODT.
         return bytesFree < 1;
      }

      private void SetSignalDisplayString(int row, SignalSpec signal, int bytesFree, Font font) {
         string displaySignalName = "";
         if (signal.SignalNames.Count > 0)
            displaySignalName = signal.SignalNames[0];
         string chopedDisplaySignalName = displaySignalName;
         if (displaySignalName.Length > 1)
         {
            // split string evenly until the first indicator text won't match anymore
            // then remove one char at once until it will
            Size testsize = new Size(1024, CellHeight);
            Size displayStringSize = TextRenderer.MeasureText(displaySignalName, font, testsize,
                                                              TextFormatFlags.Default);
            Size textSize = new Size(CellsInnerWidth(signal.OdtEntrySize), CellHeight);
            if (displayStringSize.Width > textSize.Width)
            {
               // Halving search: drop half of the name, then a quarter and so on, keeping each cut
               // that still overflows, until the step is zero or the name is shorter than 3
               // characters.
               int deleteLength = displaySignalName.Length / 2;
               int textWidth = displayStringSize.Width;
               while (textWidth > textSize.Width)
               {
                  if (displaySignalName.Length < 3 || deleteLength < 1)
                     break;
                  string testString = displaySignalName.Remove(displaySignalName.Length - deleteLength);
                  displayStringSize = TextRenderer.MeasureText(testString, font, testsize,
                                                               TextFormatFlags.Default);
                  if (displayStringSize.Width > textSize.Width)
                  {
                     textWidth = displayStringSize.Width;
                     displaySignalName = testString;
                  }

                  deleteLength /= 2;
               }

               // Then drop one character at a time with an ellipsis until the text fits or one
               // character is left. A name that already fits keeps its full text.
               while (textWidth > textSize.Width)
               {
                  if (displaySignalName.Length < 2)
                     break;
                  displaySignalName = displaySignalName.Remove(displaySignalName.Length - 1);
                  chopedDisplaySignalName = displaySignalName + "…";
                  displayStringSize = TextRenderer.MeasureText(chopedDisplaySignalName, font, testsize,
                                                               TextFormatFlags.Default);
                  textWidth = displayStringSize.Width;
               }
            }
         }

         for (int iByte = 0; iByte < signal.OdtEntrySize; ++iByte)
         {
            if (signal.SignalNames.Count > 1)
               cellInfos[row, DtoSizeMax - bytesFree + iByte].MultipleSignals = true;
            cellInfos[row, DtoSizeMax - bytesFree + iByte].SignalName = chopedDisplaySignalName;
         }
      }

      private void ipeGridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
         // Cells are indexed by row handle and visible index; this relies on no sorting or
         // reordering, which is switched off in InitializeComponent.
         int cellColorIndex = cellInfos[e.RowHandle, e.Column.VisibleIndex].ColorIndex;
         bool useAlternateSignalColor = cellInfos[e.RowHandle, e.Column.VisibleIndex].UseAlternateColor;
         Rectangle bounds = new Rectangle(e.Bounds.Location, e.Bounds.Size);
         // Add some padding to the bounds of the cell to prevent seams 
         bounds.Size = new Size(bounds.Width + 2, bounds.Height + 2);
         bounds.Location = new Point(bounds.Location.X - 2, bounds.Location.Y - 2);
         e.Graphics.DrawRectangle(cellBorderPen, bounds);
         bounds.Size = new Size(bounds.Width - 1, bounds.Height);
         bounds.Location = new Point(bounds.Location.X + 1, bounds.Location.Y);
         switch (cellColorIndex)
         {
            case HeaderBytesBrush:
               // draw as protocol bytes
               e.Graphics.FillRectangle(headerBytesBrush, bounds);
               break;
            case PaddingByteBrush:
               // draw as alignment byte (back to back signal and split issue)
               e.Graphics.FillRectangle(paddingBytesBrush, bounds);
               break;
            case UnusedBytesColor:
            case SplitSignalFillColor:
               // empty padding at the last signal in DTO is of no interest, same goes for the used but unallocatable bytes
               break;
            default:
               // draw colored (color based on signal index)
               Color color = cellColorIndex < 0
                                ? signalColorList[-cellColorIndex - 1]
                                : signalColorList[cellColorIndex];
               if (useAlternateSignalColor)
                  color = Color.FromArgb(159, color.R, color.G, color.B);
               Brush brush = cellColorIndex >= 0
                                ? new SolidBrush(color)
                                 // if cellColorIndex is LESS than 0 this column in the row is an estimated amount of alignment byte
                                 // this is where packed model differs from standard model... you will only see this type of display
                                 // if a padding byte is back to back with a signal due to alignment of the signal itself... all other
                                 // alignment byte are considered UnusedBytes if they where not actually used but unallocated due to odt size
                                 // sample: byte aligned (divider of 2 for WORD) packed padding byte
                                 //        odt entry size of 2 for the next signal EXACTLY fits into the missing alignment byte
                                 //        resulting into that the signal IS aligned properly
                                 : new HatchBrush(HatchStyle.SmallCheckerBoard, color, Color.White);
               e.Graphics.FillRectangle(brush, bounds);
               var column = e.Column.VisibleIndex;
               string signalName = cellInfos[e.RowHandle, column].SignalName;
               if (!string.IsNullOrEmpty(signalName))
               {
                  int lastVisibleColumn =
                     ((GridViewInfo)ipeGridView1.GetViewInfo()).ColumnsInfo.LastColumnInfo.Column.VisibleIndex;
                  // since overall the string we are drawing is free to clip beside the cells itself just draw it at the margin
                  // of the last cell of a signal... the display may look a bit off when hovering the display but at least it is readable
                  if (column == lastVisibleColumn ||
                      cellInfos[e.RowHandle, column].ByteIndex ==
                      cellInfos[e.RowHandle, column].SignalBytes -
                      1)
                  {
                     Size testsize = new Size(1024, CellHeight);
                     Size textsize = TextRenderer.MeasureText(signalName, e.Appearance.Font, testsize,
                                                              TextFormatFlags.Default);
                     int xMargin = bounds.Right + CellPaddingLeft -
                                   CellWidth * (cellInfos[e.RowHandle, column].ByteIndex + 1);

                     Point textPosition;
                     if (cellInfos[e.RowHandle, column].MultipleSignals)
                     {
                        textPosition = new Point(xMargin, bounds.Top + CellPaddingTop);
                        e.Graphics.DrawString(signalName, e.Appearance.Font, signalNameBrush, textPosition);
                        // With several signals in an entry, only the first name is shown, followed
                        // by a bold ellipsis four fifths of a line below.
                        textPosition.Y += textsize.Height * 4 / 5;
                        e.Graphics.DrawString("…",
                                              new Font(e.Appearance.Font,
                                                       FontStyle.Bold), signalNameBrush, textPosition);
                     }
                     else
                     {
                        int yMid = bounds.Top + bounds.Height / 2;
                        textPosition = new Point(xMargin, yMid - textsize.Height / 2);
                        e.Graphics.DrawString(signalName, e.Appearance.Font, signalNameBrush, textPosition);
                     }
                  }
               }

               break;
         }

         // Always handled, so the grid never draws its own cell text over this drawing.
         e.Handled = true;
      }

      private void ipeGridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e) {
         if (e.ListSourceRowIndex >= 0 && e.Column.VisibleIndex >= 0)
         {
            RowEntry val = ((List<RowEntry>)ipeGrid1.DataSource)[e.ListSourceRowIndex];
            // Rows can have fewer labels than columns; the cells without a label get no value.
            if (val.SignalNames.Count > e.Column.VisibleIndex)
               e.Value = val.SignalNames[e.Column.VisibleIndex];
         }
      }

      /// <summary>
      ///    Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) components.Dispose();
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         components = new Container();
         ipeGrid1 = new IPETable();
         ipeGridView1 = new IPETableView();
         ((ISupportInitialize)ipeGrid1).BeginInit();
         ((ISupportInitialize)ipeGridView1).BeginInit();
         SuspendLayout();
         // 
         // ipeGrid1
         // 
         ipeGrid1.Dock = DockStyle.Fill;
         ipeGrid1.Location = new Point(0, 0);
         ipeGrid1.MainView = ipeGridView1;
         ipeGrid1.Name = "ipeGrid1";
         ipeGrid1.Size = new Size(400, 300);
         ipeGrid1.TabIndex = 0;
         ipeGrid1.TabStop = true;
         ipeGrid1.ViewCollection.AddRange(new BaseView[]
         {
            ipeGridView1
         });
         // 
         // ipeGridView1
         // 
         ipeGridView1.CustomizationFormBounds = new Rectangle(0, 0, 0, 0);
         ipeGridView1.GridControl = ipeGrid1;
         ipeGridView1.IndicatorWidth = 25;
         ipeGridView1.Name = "ipeGridView1";
         ipeGridView1.OptionsCustomization.AllowColumnResizing = false;
         ipeGridView1.OptionsMenu.EnableColumnMenu = false;
         ipeGridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
         ipeGridView1.OptionsView.ColumnAutoWidth = false;
         ipeGridView1.OptionsView.EnableAppearanceEvenRow = false;
         ipeGridView1.OptionsView.EnableAppearanceOddRow = false;
         ipeGridView1.OptionsView.ShowVerticalLines = DefaultBoolean.False;
         ipeGridView1.CustomDrawCell += ipeGridView1_CustomDrawCell;
         ipeGridView1.CustomUnboundColumnData += ipeGridView1_CustomUnboundColumnData;
         // 
         // DaqListFillDisplay
         // 
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(ipeGrid1);
         Name = "DaqListFillDisplay";
         Size = new Size(400, 300);
         ((ISupportInitialize)ipeGrid1).EndInit();
         ((ISupportInitialize)ipeGridView1).EndInit();
         ResumeLayout(false);
      }
   }

   internal class RowEntry
   {
      public RowEntry() {
         SignalNames = new List<string>();
      }

      public IList<string> SignalNames { get; }
   }

   internal class CellInfo
   {
      public CellInfo() {
      }

      public int SignalBytes { get; set; }

      public int ByteIndex { get; set; }

      public int ColorIndex { get; set; }

      public string SignalName { get; set; }

      public bool MultipleSignals { get; set; }

      public bool UseAlternateColor { get; set; }
   }
}
