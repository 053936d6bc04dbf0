using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ScintillaNET;
using Image = System.Drawing.Image;

namespace CALVETIX.Visual.Controls
{
  internal class IPEScintilla : Scintilla
  {
    #region Private members

    private BarButtonItem barButtonItemUndo;
    private BarButtonItem barButtonItemRedo;
    private BarButtonItem barButtonItemCut;
    private BarButtonItem barButtonItemCopy;
    private BarButtonItem barButtonItemPaste;
    private BarButtonItem barButtonItemDelete;
    private BarButtonItem barButtonItemSelectAll;
    private PopupMenu popupMenu;
    private BarManager barManager;
    private ImageCollection imageCollection;

    #endregion

    #region ContextMenu

    /// <summary>
    ///   Creating ContextMenu for TextEdit
    /// </summary>
    private void InitContextMenu(BarManager parentBarManager)
    {
      // Without a parent manager, a private BarManager is created, so the menu still works when no
      // BarManager is passed in.
      barManager = parentBarManager ?? new BarManager();

      popupMenu = new PopupMenu(barManager);

      imageCollection = new ImageCollection
      {
        ImageSize = new Size(16, 16)
      };
      // The order of the images matters: the index given to each BarButtonItem below (Undo 0
      // through Delete 5) points into this collection. Select All is created without an image
      // index.
      imageCollection.Images.Add(Properties.Resources.Undo16);
      imageCollection.Images.Add(Properties.Resources.Redo16);
      imageCollection.Images.Add(Properties.Resources.Cut16);
      imageCollection.Images.Add(Properties.Resources.Copy16);
      imageCollection.Images.Add(Properties.Resources.Paste16);
      imageCollection.Images.Add(Properties.Resources.Delete16);
      if (parentBarManager == null)
        barManager.Images = imageCollection;

      barButtonItemUndo = new BarButtonItem(barManager, Properties.Resources.Undo, 0);
      barButtonItemUndo.ItemClick +=
        new ItemClickEventHandler(BarButtonItemUndo_ItemClick);
      popupMenu.ItemLinks.Add(barButtonItemUndo);

      barButtonItemRedo = new BarButtonItem(barManager, Properties.Resources.Redo, 1);
      barButtonItemRedo.ItemClick +=
        new ItemClickEventHandler(BarButtonItemRedo_ItemClick);
      popupMenu.ItemLinks.Add(barButtonItemRedo);

      barButtonItemCut = new BarButtonItem(barManager, Properties.Resources.Cut, 2);
      barButtonItemCut.ItemClick +=
        new ItemClickEventHandler(BarButtonItemCut_ItemClick);
      // Passing true starts a new group, so a separator appears above Cut; Select All does the
      // same below.
      popupMenu.ItemLinks.Add(barButtonItemCut, true); //Begin new group

      barButtonItemCopy = new BarButtonItem(barManager, Properties.Resources.Copy, 3);
      barButtonItemCopy.ItemClick +=
        new ItemClickEventHandler(BarButtonItemCopy_ItemClick);
      popupMenu.ItemLinks.Add(barButtonItemCopy);

      barButtonItemPaste = new BarButtonItem(barManager, Properties.Resources.Paste, 4);
      barButtonItemPaste.ItemClick +=
        new ItemClickEventHandler(BarButtonItemPaste_ItemClick);
      popupMenu.ItemLinks.Add(barButtonItemPaste);

      barButtonItemDelete = new BarButtonItem(barManager, Properties.Resources.Delete, 5);
      barButtonItemDelete.ItemClick +=
        new ItemClickEventHandler(BarButtonItemDelete_ItemClick);
      popupMenu.ItemLinks.Add(barButtonItemDelete);

      barButtonItemSelectAll = new BarButtonItem(barManager, Properties.Resources.Select_All);
      barButtonItemSelectAll.ItemClick +=
        new ItemClickEventHandler(BarButtonItemSelectAll_ItemClick);
      popupMenu.ItemLinks.Add(barButtonItemSelectAll, true);


      if (parentBarManager != null)
      {
        // A shared manager keeps its own images, so each item carries its image directly.
        BarItem[] imageItems = { barButtonItemUndo, barButtonItemRedo, barButtonItemCut,
          barButtonItemCopy, barButtonItemPaste, barButtonItemDelete };
        for (int i = 0; i < imageItems.Length; i++)
        {
          imageItems[i].ImageIndex = -1;
          imageItems[i].Glyph = imageCollection.Images[i];
        }
      }
      else
      {
        // A private manager needs this control as its host before the popup can be shown over it.
        popupMenu.Manager.Form = this;
      }
    }

    private void BarButtonItemSelectAll_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      SelectAll();
    }

    private void BarButtonItemDelete_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      ReplaceSelection("");
    }

    private void BarButtonItemPaste_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      Paste();
    }

    private void BarButtonItemCopy_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      Copy();
    }

    private void BarButtonItemCut_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      Cut();
    }

    private void BarButtonItemUndo_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      Undo();
    }

    private void BarButtonItemRedo_ItemClick(object o,
      ItemClickEventArgs itemClickEventArgs)
    {
      Redo();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      // A right click does not call the base handler, so the caret and the selection stay where
      // they are and the menu acts on the current selection.
      if (e.Button == MouseButtons.Right)
      {
        //Changing control status depending on whether undo is possible
        barButtonItemUndo.Enabled = CanUndo;

        //Changing control status depending on whether redo is possible
        barButtonItemRedo.Enabled = CanRedo;

        //Determining copy and paste status:
        //Storing if the SelectionEnd is different from SelectionStart in a Boolean value
        bool hasSelection = SelectionStart != SelectionEnd;

        //Changing control status depending on whether cut status is possible
        barButtonItemCut.Enabled = barButtonItemDelete.Enabled = !ReadOnly && hasSelection;

        //Changing control status depending on whether copy status is possible
        barButtonItemCopy.Enabled = hasSelection;

        //Changing control status depending on whether paste status is possible
        barButtonItemPaste.Enabled = !ReadOnly;

        //Changing control status depending on whether select all status is possible
        barButtonItemSelectAll.Enabled = TextLength > 0 && TextLength != SelectionEnd - SelectionStart;

        //Showing ContextMenu
        popupMenu.ShowPopup(Cursor.Position);
      }
      else
      {
        //Hiding ContextMenu
        popupMenu.HidePopup();
        base.OnMouseDown(e);
      }
    }
    #endregion ContextMenu

    public IPEScintilla() : this(null)
    {
    }

    public IPEScintilla(BarManager parentBarManager)
    {
      InitContextMenu(parentBarManager);
      // This turns off Scintilla's built-in context menu so that only the DevExpress popup is
      // shown on a right click.
      UsePopup(false);
      // The list must exist before the first IndicatorFillRange call, which adds to it.
      CurrentIndicatorRanges = new List<Tuple<int, CharacterRange>>();

      // The undo action opens when a carriage return is typed and closes on the line feed, so a CR
      // LF pair is undone in one step.
      CharAdded += delegate (object sender, CharAddedEventArgs args)
      {
        // Mark an undo transaction around the characters that complete a line.
        if (args.Char == '\x0D')
          BeginUndoAction();
        else if (args.Char == '\x0A')
          EndUndoAction();
      };
    }

    #region Public Members

    /// <summary>
    /// Append the given text at the end of the document, ignoring if the document is in readonly mode.
    /// </summary>
    /// <param name="text">Text to add at the end of the document.</param>
    public void AppendTextIgnoreReadOnly(string text)
    {
      // The previous flag is restored afterwards, so a control that was editable stays editable
      // and a read-only one stays read-only.
      bool oldRO = ReadOnly;
      ReadOnly = false;
      AppendText(text);
      ReadOnly = oldRO;
    }

    /// <summary>
    /// Clear the document content, ignoring if the document is in readonly mode.
    /// </summary>
    public void ClearAllIgnoreReadOnly()
    {
      bool oldRO = ReadOnly;
      ReadOnly = false;
      ClearAll();
      ReadOnly = oldRO;
    }
    
    /// <summary>
    /// Structure containing information about the available parameters to perform the indicator highlighting in
    /// a TextEditControl.
    /// </summary>
    public struct IndicatorHighlightingStyle
    {
      /// <summary>
      /// Index of the indicator, the available indexes are in the range [0,31], set the values accordingly.
      /// </summary>
      public int IndicatorIndex { get; set; }

      /// <summary>
      /// Style type for the indicator.
      /// </summary>
      public IndicatorStyle IndicatorStyle { get; set; }

      /// <summary>
      /// When true, the indicator draws under text.
      /// </summary>
      public bool HighlightUnderText { get; set; }

      /// <summary>
      /// Border alpha value for the indicator, must be in [0,255].
      /// </summary>
      public int AlphaBorder { get; set; }

      /// <summary>
      /// Body alpha value for the indicator, must be in [0,255].
      /// </summary>
      public int AlphaBody { get; set; }

      /// <summary>
      /// Color to use to highlight the indicator.
      /// </summary>
      public Color Color { get; set; }
    }

    /// <summary>
    /// Configure the indicator according to the supplied paramaters.
    /// </summary>
    /// <param name="style">Parameter struct</param>
    public void SetIndicatorStyle(IndicatorHighlightingStyle style)
    {
      int index = style.IndicatorIndex;
      // The index must be in [0,31] as stated on IndicatorHighlightingStyle; all five settings
      // apply to that one indicator.
      Indicators[index].Style = style.IndicatorStyle;
      Indicators[index].Under = style.HighlightUnderText;
      Indicators[index].ForeColor = style.Color;
      Indicators[index].OutlineAlpha = style.AlphaBorder;
      Indicators[index].Alpha = style.AlphaBody;
    }

    /// <summary>
    /// All the current indicators, along with their corresponding highlighted areas.
    /// </summary>
    public List<Tuple<int, CharacterRange>> CurrentIndicatorRanges { get; private set; }

    /// <summary>
    /// Highlight the text between the indicated ranges with the current indicator.
    /// </summary>
    /// <param name="position">The starting position of the indicator area.</param>
    /// <param name="length">The length of the indicator area.</param>
    public new void IndicatorFillRange(int position, int length)
    {
      // The base fill uses IndicatorCurrent, so the caller sets the indicator before calling; the
      // same value is recorded in the list below.
      base.IndicatorFillRange(position, length);

      // Notify the object that there is a new active indicator area.
      CurrentIndicatorRanges.Add(new Tuple<int, CharacterRange>(this.IndicatorCurrent, new CharacterRange(position, position + length)));
    }

    /// <summary>
    /// Clear the indicator style from the indicated ranges.
    /// </summary>
    /// <param name="position">The starting position of the indicator area.</param>
    /// <param name="length">The length of the indicator area.</param>
    public new void IndicatorClearRange(int position, int length)
    {
      // The clear acts on IndicatorCurrent, so the same indicator has to be current here as when
      // the range was filled.
      base.IndicatorClearRange(position, length);

      // Notify the object that the indicated indicator area has been removed.
      Tuple<int, CharacterRange> match = CurrentIndicatorRanges.Find(x => x.Item1 == this.IndicatorCurrent && x.Item2.cpMin == position && x.Item2.cpMax == position + length);
      // Only the first matching entry is removed; a range that was filled twice leaves one entry
      // in the list.
      if (match != null)
        CurrentIndicatorRanges.Remove(match);
    }
    #endregion
  }
}
