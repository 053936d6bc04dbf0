/*
 * Carries scaling from imported signals onto model signals, and picks DAQ lists for a requested
 * sample rate or name. For verbal tables, entry ranges are fitted to the destination signal's bit
 * width and signedness: they are clamped, or reinterpreted between signed and unsigned encodings,
 * with a warning when values are lost. The DAQ-list helpers share the sortedDaqLists field.
 * AddDaqList fills it, SortDaqLists orders it by descending SampleInterval, and the Find methods
 * read it, so sorting must happen before any sample-rate lookup. A protocol interface is also
 * mapped to its ProtocolTypes value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Import.Interfaces;
using System.Xml.XPath;
using System.Collections;
using CALVETIX.Import;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Acquisition.Model;
using Factory = CALVETIX.Acquisition.Model.Factory;

namespace CALVETIX.Import.Handler
{
	public partial class ImportHandlerNoUi : IImporterProgress
	{
		/// <summary>
		/// Returns true only when an interpolation table was copied and the display range set;
		/// every other path returns false. It may replace importedSignal.OptScaling before
		/// dispatching on the transformation mode.
		/// </summary>
		private bool TransferScalingToModel(IImportedSignal importedSignal, ISignal destSignal)
		{
			// A dialog signal that names a known verbal table has its scaling rebuilt from that
			// table when SetOnlyVTabIdentifier is set. The rebuilt scaling then follows the
			// verbal-table branch below.
			if (importedSignal is IImportedDialogSignal importedDialogSignal && !string.IsNullOrEmpty(importedDialogSignal.VTabIdentifier) && SetOnlyVTabIdentifier &&
				VerbalTables.ContainsKey(importedDialogSignal.VTabIdentifier))
			{
				var vTab = VerbalTables[importedDialogSignal.VTabIdentifier] as IVTabScalingImporter;
				// Factor and offset come from the signal's current scaling, which must implement
				// IFactorOffsetScaling here; the text, identifier, mode and entries come from the
				// looked-up table.
				var vTabScaling = new ImportedVTabScaling
				{
					Factor = ((IFactorOffsetScaling)importedSignal.OptScaling).Factor,
					Offset = ((IFactorOffsetScaling)importedSignal.OptScaling).Offset,
					DefaultText = vTab.DefaultText,
					Identifier = vTab.Identifier,
					Comment = vTab.Comment,
					TransformationMode = vTab.TransformationMode,
					IsIntegerRange = vTab.IsIntegerRange
				};
				// Each entry is copied field by field into a new entry created by the target
				// scaling.
				var size = vTab.GetEntryCount();
				for (var i = 0; i < size; i++)
				{
					var orgEntry = vTab.GetEntry(i);
					var newEntry = vTabScaling.CreateNewEntry();
					newEntry.DisplayText = orgEntry.DisplayText;
					newEntry.SensorMin = orgEntry.SensorMin;
					newEntry.SensorMax = orgEntry.SensorMax;
				}
				importedSignal.OptScaling = vTabScaling;
			}
			IVTabScaling importedVTab;
			switch (importedSignal.OptScaling.TransformationMode)
			{
				// Only the scaling type is ensured: an existing factor/offset scaling is kept as
				// is. A new one is created when the destination holds another type or another
				// mode. Factor and offset values are not copied in this branch.
				case TransformationMode.FactorOffset:
					if (!(destSignal.OptScaling is IFactorOffsetScaling factorOffsetScaling) ||
						factorOffsetScaling.TransformationMode != TransformationMode.FactorOffset)
					{
						factorOffsetScaling = Factory.CreateFactorOffsetScaling();
						destSignal.OptScaling = factorOffsetScaling;
					}
					break;

				case TransformationMode.InterpolationTable:
					// A mode of InterpolationTable whose object is not an ICompuTabScaling does
					// nothing and falls through to return false.
					if (!(importedSignal.OptScaling is ICompuTabScaling compuTabScaling)) break;
					if (!(destSignal.OptScaling is ICompuTabScaling destCompuTabScaling))
					{
						destCompuTabScaling = Factory.CreateCompuTabScaling(destSignal);
						if (destCompuTabScaling != null)
						{
							destSignal.OptScaling = destCompuTabScaling;
						}
					}

					// Factory.CreateCompuTabScaling may give null, in which case the destination
					// is left unchanged.
					if (destCompuTabScaling == null) break;
					destCompuTabScaling.DefaultText = compuTabScaling.DefaultText;
					destCompuTabScaling.Factor = compuTabScaling.Factor;
					destCompuTabScaling.Offset = compuTabScaling.Offset;
					// Clearing first makes a repeated import replace the entries instead of
					// appending to them.
					destCompuTabScaling.Clear();
					// Infinite start values let the first entry set both bounds.
					double minValue = double.PositiveInfinity;
					double maxValue = double.NegativeInfinity;
					foreach (var importedEntry in compuTabScaling)
					{
						destCompuTabScaling.Add(importedEntry);
						if (importedEntry.Value < minValue)
						{
							minValue = importedEntry.Value;
						}
						if (importedEntry.Value > maxValue)
						{
							maxValue = importedEntry.Value;
						}
					}
					// Any exception from SetDisplayRange is swallowed, and the method still
					// reports success.
					try
					{
						// Bounds are clamped to the float range before being used as the display
						// range.
						var correctedMinValue = Math.Min(Math.Max(minValue, float.MinValue), Single.MaxValue);
						var correctedMaxValue = Math.Max(Math.Min(maxValue, float.MaxValue), float.MinValue);
						// A table whose values are all equal, for example a single entry of 5,
						// gives min == max. In that case a fixed range of -10 to 10 is used
						// instead.
						if (correctedMinValue != correctedMaxValue)
						{
							destSignal.SetDisplayRange(correctedMinValue, correctedMaxValue);
						}
						else
						{
							destSignal.SetDisplayRange(-10, 10);
						}
					}
					catch { }
					return true;
				// Both verbal-table modes share this path. The destination scaling is created when
				// missing, and the entries are transferred by TransferVTabScaling.
				case TransformationMode.VerbalTableRange:
				case TransformationMode.VerbalTable:
					importedVTab = importedSignal.OptScaling as IVTabScaling;
					if (importedVTab != null)
					{
						IVTabScaling destVTabScaling = destSignal.OptScaling as IVTabScaling;
						if (destVTabScaling == null)
						{
							destVTabScaling = Factory.CreateVTabScaling(destSignal);
							if (destVTabScaling != null)
							{
								destSignal.OptScaling = destVTabScaling;
							}
						}
						if (destVTabScaling != null)
						{
							TransferVTabScaling(destSignal, importedVTab);
							return false;
						}
					}
					break;
			}

			return false;
		}

		/// <summary>
		/// Transfer VTab-scaling to destination signal
		/// The value-range is corrected if it exedes the value-range of int, 'sig.BitCount' and SignedValues of 'sig'
		/// </summary>
		/// <param name="sig"></param>
		/// <param name="vTab"></param>
		private void TransferVTabScaling(ISignal sig, IVTabScaling vTab)
		{
			// The destination's OptScaling must already be an IVTabScaling; TransferScalingToModel
			// creates it before calling.
			IVTabScaling destVTabScaling = sig.OptScaling as IVTabScaling;
			var destVTabScalingImp = destVTabScaling as IVTabScalingImporter;
			var srcVTabScaling = vTab as IVTabScalingImporter;

			if (destVTabScalingImp != null && srcVTabScaling != null)
			{
				destVTabScalingImp.Comment = srcVTabScaling.Comment;
				destVTabScalingImp.Identifier = srcVTabScaling.Identifier;
				// The destination is always marked as an integer range, whatever the source flag
				// says.
				destVTabScalingImp.IsIntegerRange = true;
			}

			destVTabScaling.TransformationMode = vTab.TransformationMode;

			destVTabScaling.DefaultText = vTab.DefaultText;
			// Because of this Clear, each early return below leaves an empty table holding only
			// the mode and default text.
			destVTabScaling.Clear();
			if (sig.BitCount < 1) { return; }
			int entryCount = vTab.GetEntryCount();
			if (entryCount < 1) { return; }

			long maxValue;
			long minValue;
			// For float signals the entries are copied unchanged, and no range check is done.
			if (sig.DataType.IsFloat())
			{
				// Float-values, we just use the value-ranges from the VTab
				for (int i = 0; i < vTab.GetEntryCount(); i++)
				{
					var vTabEntry = vTab.GetEntry(i);
					var newVTabEntry = destVTabScaling.CreateNewEntry();
					newVTabEntry.SensorMin = vTabEntry.SensorMin;
					newVTabEntry.SensorMax = vTabEntry.SensorMax;
					newVTabEntry.DisplayText = vTabEntry.DisplayText;
				}
				return;
			}

			// Beyond 53 bits, a double can no longer hold every integer, so the limit is ±2^53.
			if (sig.BitCount > 53)
			{
				// In Double: only max integer range is supported
				maxValue = (long)Math.Pow(2, 53);             // 9007199254740992        (9.007.199.254.740.992)
				minValue = -maxValue;           //-9007199254740992 (-9.007.199.254.740.992)
			}
			else
			{
				// Example: an 8-bit signed signal gives bitCount 7, so the range is -128..128. An
				// 8-bit unsigned signal gives 0..256.
				int bitCount = sig.BitCount;
				if (sig.IsSigned)
				{
					bitCount--;
				}
				maxValue = (long)Math.Pow(2, bitCount);
				minValue = sig.IsSigned ? -maxValue : 0;
			}

			// Only the first entry's min and the last entry's max are tested, so entries are
			// expected in ascending order.
			var firstEntry = vTab.GetEntry(0);
			var vTabIsNeg = firstEntry.SensorMin < 0;
			var vTabIsOutIntRange = firstEntry.SensorMin < minValue;
			var lastEntry = vTab.GetEntry(entryCount - 1);
			var vTabIsInt = srcVTabScaling != null && srcVTabScaling.IsIntegerRange;
			// Integer VerbalTableRange entries are stored with SensorMax one higher. For example, [0,3]
			// becomes [0,4].
			var add1 = vTabIsInt && srcVTabScaling.TransformationMode == TransformationMode.VerbalTableRange ? 1 : 0;
			// Example: for an 8-bit unsigned signal (max 256), an integer-range last entry
			// [250,255] becomes 256. That is not above 256, so the table fits.
			var vTabIsOutRange = lastEntry.SensorMax + add1 > maxValue;
			// Transfer model or table Range
			if (!vTabIsOutIntRange && !vTabIsOutRange)
			{
				// In range: entries are copied, and SensorMax is raised by one for integer range
				// tables.
				for (int i = 0; i < vTab.GetEntryCount(); i++)
				{
					var vTabEntry = vTab.GetEntry(i);
					var newVTabEntry = destVTabScaling.CreateNewEntry();
					newVTabEntry.SensorMin = vTabEntry.SensorMin;
					var newMax = vTabEntry.SensorMax + add1;
					newVTabEntry.SensorMax = newMax;
					newVTabEntry.DisplayText = vTabEntry.DisplayText;
				}
				return;
			}

			// Verarbeitung VTab ist out of int Range
			if (sig.BitCount > 53)
			{
				// A table out of range on a signal with more than 53 bits is not transferred at
				// all. Only a warning is raised.
				var text = string.Format(Properties.Resources.WARNING_VTAB_IGNORED_TOO_MANY_BITS, sig.Name);
				FireErrorMessage(text, MessageType.Warning, false);
				return;
			}

			// Verarbeitung VTab out of Range but we can change to signed or to unsigned with out value-range-change
			var valueExceedsRange = false;
			// The signal and the table share the same sign convention, so entries are only clipped
			// to [minValue, maxValue], not re-encoded.
			if ((sig.IsSigned && vTabIsNeg) || (!sig.IsSigned && !vTabIsNeg))
			{
				for (var i = 0; i < entryCount; i++)
				{
					var oldEntry = vTab.GetEntry(i);
					// Entries lying wholly below the range are skipped and flagged. The loop
					// continues because later entries may still fit.
					if (oldEntry.SensorMax <= minValue)
					{
						valueExceedsRange = true;
						continue;
					}
					// With ascending entries, once one starts at or above the maximum, all later
					// ones do too, so the loop stops.
					if (oldEntry.SensorMin >= maxValue) { valueExceedsRange = true; break; }
					// The clamped bounds are written back into the source table's entry before
					// being copied.
					if (oldEntry.SensorMin < minValue) { oldEntry.SensorMin = minValue; }
					if (oldEntry.SensorMax > maxValue) { oldEntry.SensorMax = maxValue; }
					var newEntry = destVTabScaling.CreateNewEntry();
					newEntry.SensorMin = oldEntry.SensorMin;
					newEntry.SensorMax = oldEntry.SensorMax;
					newEntry.DisplayText = oldEntry.DisplayText;
				}
			}
			else if (sig.IsSigned)
			{
				// Signed signal with a non-negative table: values are treated as raw unsigned
				// codes and re-encoded as two's-complement ranges. The first entry starting beyond
				// 2^bits stops the loop.
				var newEntries = new List<VTabRangeEntryImporter>();
				for (var i = 0; i < entryCount; i++)
				{
					var oldEntry = vTab.GetEntry(i);
					if (!CorrectAndAddPositiveRange(newEntries, oldEntry, sig.BitCount, ref valueExceedsRange))
					{
						break;
					}
				}
				// Re-encoding moves upper-half values to negative numbers, so the collected
				// entries are reordered with VTabRangeEntryImporter's own comparison before
				// copying.
				newEntries.Sort();
				for (var i = 0; i < newEntries.Count; i++)
				{
					var oldEntry = newEntries[i];
					var newEntry = destVTabScaling.CreateNewEntry();
					newEntry.SensorMin = oldEntry.SensorMin;
					newEntry.SensorMax = oldEntry.SensorMax;
					newEntry.DisplayText = oldEntry.DisplayText;
				}
			}
			else
			{
				// Unsigned signal with a table holding negative values: negative parts are shifted
				// up by 2^bits through CorrectAndAddNegativeRange.
				var newEntries = new List<VTabRangeEntryImporter>();
				for (var i = 0; i < entryCount; i++)
				{
					var oldEntry = vTab.GetEntry(i);
					if (oldEntry.SensorMin < 0 || oldEntry.SensorMax <= 0)
					{
						CorrectAndAddNegativeRange(newEntries, oldEntry, sig.BitCount, ref valueExceedsRange);
					}
					else
					{
						// Purely positive entries are kept only when they end within the lower
						// half (2^(bits-1)). Others are dropped without setting the warning flag.
						if (oldEntry.SensorMax <= maxValue / 2)
						{
							newEntries.Add(new VTabRangeEntryImporter(oldEntry.SensorMin, oldEntry.SensorMax, oldEntry.DisplayText));
						}
					}
				}
				newEntries.Sort();
				for (var i = 0; i < newEntries.Count; i++)
				{
					var oldEntry = newEntries[i];
					var newEntry = destVTabScaling.CreateNewEntry();
					newEntry.SensorMin = oldEntry.SensorMin;
					newEntry.SensorMax = oldEntry.SensorMax;
					newEntry.DisplayText = oldEntry.DisplayText;
				}
			}

			// One warning per signal covers all clipped or dropped entries.
			if (valueExceedsRange)
			{
				var text = string.Format(Properties.Resources.WARNING_VTAB_VALUES_EXCEDED_SUPPORTED_RANGE, sig.Name);
				FireErrorMessage(text, MessageType.Warning, false);
			}
		}


		/// <summary>
		/// transfer VTab-values (Min, Max) into integer values.
		/// All values are in the range ]-9.007.199.254.740.992; 9.007.199.254.740.992[.
		/// Signal with this type of values can only be displayed in value-unit or non to indicate the right value.
		/// </summary>
		/// <param name="vTab">VTab</param>
		/// <param name="destVTabScaling">Destination-VTab</param>
		protected void Transfer54to64BitVTabScaling(IVTabScaling vTab, IVTabScaling destVTabScaling)
		{
			// All-or-nothing: if any entry reaches outside ±2^53, nothing is added. The
			// destination is not cleared either way.
			var maxValue = (double)Math.Pow(2, 53); // 9007199254740992        (9.007.199.254.740.992)
			var minValue = -maxValue;                            //-9007199254740992 (-9.007.199.254.740.992)
			for (int i = 0; i < vTab.GetEntryCount(); i++)
			{
				var entry = vTab.GetEntry(i);
				if (entry.SensorMin < minValue || entry.SensorMin >= maxValue ||
					entry.SensorMax > maxValue || entry.SensorMax <= minValue)
				{
					// if one value is out of this range then we cannot take over the vTab!
					return;
				}
			}
			for (int i = 0; i < vTab.GetEntryCount(); i++)
			{
				var oldEntry = vTab.GetEntry(i);
				var newEntry = destVTabScaling.CreateNewEntry();
				newEntry.SensorMin = oldEntry.SensorMin;
				newEntry.SensorMax = oldEntry.SensorMax;
				newEntry.DisplayText = oldEntry.DisplayText;
			}
		}

		/// <summary>
		/// Corrects the range 'key' to the aproriate value, if value-range of ((2^'bits')-1) are excessed
		/// In some cases a further range will add to 'newVTabList'
		/// </summary>
		/// <param name="newVTabList">List</param>
		/// <param name="key">new range</param>
		/// <param name="bits">bit-count</param>
		/// <param name="valueExceedsRange">if a value excesses this will be set to true</param>
		/// <returns>bool; if value-range is entirely excessed return false</returns>
		protected bool CorrectAndAddPositiveRange(List<VTabRangeEntryImporter> newVTabList, IVTabRangeEntry key, int bits, ref bool valueExceedsRange)
		{
			// Only non-negative ranges and at most 53 bits are handled; anything else throws.
			if (key.SensorMin < 0) { throw new NotImplementedException(); }
			if (bits > 53) { throw new NotImplementedException(); }
			// Despite its name, rangeHalf is the full unsigned span 2^bits (256 for 8 bits); half
			// of it, 128, is the signed boundary.
			var rangeHalf = (long)Math.Pow(2, bits);
			// Returning false tells the caller that this entry and all later ascending entries are
			// out of range.
			if (key.SensorMin >= rangeHalf)
			{
				valueExceedsRange = true;
				return false;
			}
			if (key.SensorMax > rangeHalf)
			{
				valueExceedsRange = true;
			}
			// Example, 8 bits: an entry [0,300] is flagged above and its max is clamped to 256.
			long minValue = (long)key.SensorMin;
			long maxValue = key.SensorMax < rangeHalf ? (long)key.SensorMax : rangeHalf;

			// Wholly in the upper half: shift down by the span. Example: [200,210] becomes
			// [-56,-46], and [200,256] becomes [-56,0].
			if (minValue >= rangeHalf / 2)
			{
				key.SensorMin = minValue - rangeHalf;
				key.SensorMax = maxValue < rangeHalf ? maxValue - rangeHalf : 0;
			}
			else if (maxValue > rangeHalf / 2)
			{
				// The full span [0,256] maps to the whole signed range [-128,128] rather than
				// being split.
				if (minValue == 0 && maxValue == rangeHalf)
				{
					key.SensorMin = -(rangeHalf / 2);
					key.SensorMax = rangeHalf / 2;
				}
				else
				{
					// A range crossing the boundary is split. Example: [100,150] adds [100,128]
					// here, and [-128,-106] is added below.
					key.SensorMin = minValue;
					key.SensorMax = rangeHalf / 2;
					newVTabList.Add(new VTabRangeEntryImporter(key.SensorMin, key.SensorMax, key.DisplayText));
					key.SensorMin = -(rangeHalf / 2);
					key.SensorMax = maxValue - rangeHalf;
				}
			}
			// The last remaining piece, or the whole shifted or unchanged range, is always
			// appended.
			newVTabList.Add(new VTabRangeEntryImporter(key.SensorMin, key.SensorMax, key.DisplayText));
			return true;
		}


		/// <summary>
		/// Corrects the range 'key' to the aproriate value, if value-range of ((2^'bits')-1) are excessed
		/// In some cases a further range will add to 'newVTabList'
		/// </summary>
		/// <param name="newVTabList">List</param>
		/// <param name="key">new range</param>
		/// <param name="bits">bit-count</param>
		/// <param name="valueExceedsRange">if a value excesses this will be set to true</param>
		/// <returns>bool; if value-range is entirely excessed return false</returns>
		protected bool CorrectAndAddNegativeRange(List<VTabRangeEntryImporter> newVTabList, IVTabRangeEntry key, int bits, ref bool valueExceedsRange)
		{
			// Here bits is the full bit count: rangeHalf is 2^(bits-1), and the accepted input is
			// [-rangeHalf, rangeHalf], e.g. [-128,128] for 8 bits.
			if (bits > 53) { throw new NotImplementedException(); }
			var rangeHalf = (long)Math.Pow(2, bits - 1);
			var minValue = -rangeHalf;
			// Ranges wholly outside are flagged and skipped. The caller ignores the returned false
			// and keeps looping.
			if (key.SensorMax <= minValue)
			{
				valueExceedsRange = true;
				return false;
			}
			if (key.SensorMin >= rangeHalf)
			{
				valueExceedsRange = true;
				return false;
			}
			if (key.SensorMax > rangeHalf)
			{
				valueExceedsRange = true;
			}
			if (key.SensorMin < minValue)
			{
				valueExceedsRange = true;
			}

			// Partly outside ranges are clamped to the accepted interval after the flag is set.
			long newMinValue = key.SensorMin > minValue ? (long)key.SensorMin : minValue;
			long newMaxValue = key.SensorMax < rangeHalf ? (long)key.SensorMax : rangeHalf;

			// Non-negative ranges keep their values.
			if (newMinValue >= 0)
			{
				key.SensorMin = newMinValue;
				key.SensorMax = newMaxValue;
			}
			else if (newMaxValue > 0)
			{
				// Example, 8 bits: the full range [-128,128] becomes [0,256].
				if (newMinValue == minValue && newMaxValue == rangeHalf)
				{
					key.SensorMin = 0;
					key.SensorMax = rangeHalf * 2;
				}
				else
				{
					// split range
					key.SensorMin = 0;
					// Split example: [-10,5] gives [0,5] here, and [246,256] is added below.
					key.SensorMax = newMaxValue;
					newVTabList.Add(new VTabRangeEntryImporter(key.SensorMin, key.SensorMax, key.DisplayText));
					key.SensorMin = (2 * rangeHalf) + newMinValue;
					key.SensorMax = (2 * rangeHalf);
				}
			}
			else
			{
				// Wholly negative ranges shift up by 2^bits. Example: [-10,-5] becomes [246,251].
				key.SensorMin = (2 * rangeHalf) + newMinValue;
				key.SensorMax = (2 * rangeHalf) + newMaxValue;
			}
			newVTabList.Add(new VTabRangeEntryImporter(key.SensorMin, key.SensorMax, key.DisplayText));
			return true;
		}

		/// <summary>
		/// Checks run in order and the first match wins, so a more specific interface must be
		/// tested before a broader one. A null or unmatched protocol gives ProtocolTypes.None.
		/// </summary>
		protected static ProtocolTypes ProtocolInterface2ProtocolType(IProtocol proto)
		{
			if ((proto as ICcpProtocol) != null) { return ProtocolTypes.CCP; }
			if ((proto as IXcpProtocolCanFd) != null) { return ProtocolTypes.XCPonCANFD; }
			if ((proto as IXcpProtocolCan) != null) { return ProtocolTypes.XCPonCAN; }
			if ((proto as IXcpProtocolUdp) != null) { return ProtocolTypes.XCPonUDP; }
			// The TCP check excludes IXcpProtocolIxxatFlexRay so that such protocols reach the
			// XCPonTCPfx test next.
			if ((proto as IXcpProtocolTcp) != null && (!(proto is IXcpProtocolIxxatFlexRay))) { return ProtocolTypes.XCPonTCP; }
			if ((proto as IXcpProtocolIxxatFlexRay) != null) { return ProtocolTypes.XCPonTCPfx; }
			if ((proto as IKwpOnCanProtocol) != null) { return ProtocolTypes.KWPonCAN; }
			if ((proto as IFreeRunningProtocol) != null) { return ProtocolTypes.FreeRunning; }
			if ((proto as IGmLanProtocol) != null) { return ProtocolTypes.GMLan; }
			if ((proto as ILinProtocol) != null) { return ProtocolTypes.LIN; }
			if ((proto as IJ1939Protocol) != null) { return ProtocolTypes.J1939; }
			// UDS protocols are narrowed to CAN FD or Ethernet first, then fall back to plain UDS.
			if (proto is IUdsProtocolBase)
			{
				if (proto is IUdsProtocolCanFd) { return ProtocolTypes.UDSonCANFD; }
				if (proto is IUdsProtocolEth) { return ProtocolTypes.UDSonEthernet; }
				return ProtocolTypes.UDS;
			}
			if ((proto as IXcpProtocolFlexRay) != null) { return ProtocolTypes.XCPonFlexRay; }
			if ((proto as IFlexRayProtocol) != null) { return ProtocolTypes.FlexRay; }
			if ((proto as ISomeIpProtocol) != null) { return ProtocolTypes.SomeIp; }
			if ((proto as IPduProtocol) != null) { return ProtocolTypes.Pdu; }
			if ((proto as IDltProtocolTcp) != null) { return ProtocolTypes.DltTcp; }
			if ((proto as IDltProtocolUdp) != null) { return ProtocolTypes.DltUdp; }
			return ProtocolTypes.None;
		}

		#region FindDaqLists

		/// <summary>
		/// Lists with a zero or negative SampleInterval are never stored, so every stored interval
		/// can safely be divided into 1000 later.
		/// </summary>
		private void AddDaqList(IDaqList tempDaqList)
		{
			if (tempDaqList.SampleInterval > 0)
			{
				sortedDaqLists.Add(tempDaqList);
			}
		}

		/// <summary>
		/// Orders by descending SampleInterval: slowest list first, fastest last. List.Sort is not
		/// stable, so lists with equal intervals may swap order.
		/// </summary>
		private void SortDaqLists()
		{
			sortedDaqLists.Sort(delegate(IDaqList s1, IDaqList s2)
			{
				if (s1.SampleInterval == s2.SampleInterval)
				{
					return 0;
				}
				else
				{
					return s1.SampleInterval > s2.SampleInterval ? -1 : 1;
				}
			});
		}

		/// <summary>
		/// Merges two lists that are both in descending-interval order into one in the same order.
		/// Output starts nearest the reference rate and moves toward faster lists. Appends to
		/// foundDaqLists and leaves the inputs untouched.
		/// </summary>
		private static void AddFasterDaqLists(IList<IDaqList> syncDaqLists, IList<IDaqList> asyncDaqLists, IList<IDaqList> foundDaqLists)
		{
			int indexSync = 0;
			int indexAsync = 0;
			IDaqList nextSyncDaqList = syncDaqLists.Count > 0 ? syncDaqLists[0] : null;
			IDaqList nextAsyncDaqList = asyncDaqLists.Count > 0 ? asyncDaqLists[0] : null;
			while (nextSyncDaqList != null || nextAsyncDaqList != null)
			{
				if (nextSyncDaqList != null)
				{
					if (nextAsyncDaqList != null)
					{
						// On equal intervals the sync list is taken first.
						if (nextSyncDaqList.SampleInterval >= nextAsyncDaqList.SampleInterval)
						{
							foundDaqLists.Add(nextSyncDaqList);
							indexSync++;
							nextSyncDaqList = indexSync < syncDaqLists.Count ? syncDaqLists[indexSync] : null;
						}
						else
						{
							foundDaqLists.Add(nextAsyncDaqList);
							indexAsync++;
							nextAsyncDaqList = indexAsync < asyncDaqLists.Count ? asyncDaqLists[indexAsync] : null;
						}
					}
					else
					{
						foundDaqLists.Add(nextSyncDaqList);
						indexSync++;
						nextSyncDaqList = indexSync < syncDaqLists.Count ? syncDaqLists[indexSync] : null;
					}
				}
				else
				{
					foundDaqLists.Add(nextAsyncDaqList);
					indexAsync++;
					nextAsyncDaqList = indexAsync < asyncDaqLists.Count ? asyncDaqLists[indexAsync] : null;
				}
			}
		}

		/// <summary>
		/// Walks both descending lists from their ends, so the shortest intervals, those nearest
		/// the reference rate, come first. Output then moves toward slower lists; sync wins ties.
		/// </summary>
		private static void AddSlowerDaqLists(IList<IDaqList> syncDaqLists, IList<IDaqList> asyncDaqLists, IList<IDaqList> foundDaqLists)
		{
			int indexSync = syncDaqLists.Count - 1;
			int indexAsync = asyncDaqLists.Count - 1;
			IDaqList nextSyncDaqList = indexSync >= 0 ? syncDaqLists[indexSync] : null;
			IDaqList nextAsyncDaqList = indexAsync >= 0 ? asyncDaqLists[indexAsync] : null;
			while (nextSyncDaqList != null || nextAsyncDaqList != null)
			{
				if (nextSyncDaqList != null)
				{
					if (nextAsyncDaqList != null)
					{
						if (nextSyncDaqList.SampleInterval <= nextAsyncDaqList.SampleInterval)
						{
							foundDaqLists.Add(nextSyncDaqList);
							indexSync--;
							nextSyncDaqList = indexSync >= 0 ? syncDaqLists[indexSync] : null;
						}
						else
						{
							foundDaqLists.Add(nextAsyncDaqList);
							indexAsync--;
							nextAsyncDaqList = indexAsync >= 0 ? asyncDaqLists[indexAsync] : null;
						}
					}
					else
					{
						foundDaqLists.Add(nextSyncDaqList);
						indexSync--;
						nextSyncDaqList = indexSync >= 0 ? syncDaqLists[indexSync] : null;
					}
				}
				else
				{
					foundDaqLists.Add(nextAsyncDaqList);
					indexAsync--;
					nextAsyncDaqList = indexAsync >= 0 ? asyncDaqLists[indexAsync] : null;
				}
			}
		}

		/// <summary>
		/// A null input gives an empty list; the source collection's order is kept.
		/// </summary>
		private List<IDaqList> FindPollingDaqLists(IEnumerable destDaqLists)
		{
			var pollingDaqLists = new List<IDaqList>();
			if (destDaqLists != null)
			{
				foreach (IDaqList daqList in destDaqLists)
				{
					if (daqList.DaqType == DaqType.Polling)
					{
						pollingDaqLists.Add(daqList);
					}
				}
			}
			return pollingDaqLists;
		}

		/// <summary>
		/// Ranks time-synchronous and angular lists from sortedDaqLists for a requested rate, and
		/// appends polling lists from destDaqLists at the end. A rate of zero or below with polling
		/// lists present returns only the polling lists.
		/// </summary>
		private IList<IDaqList> FindDaqListsBySampleRate(double samplingRate, IEnumerable destDaqLists)
		{
			var daqLists = new List<IDaqList>();
			var pollingDaqLists = FindPollingDaqLists(destDaqLists);
			if (pollingDaqLists.Count > 0 && samplingRate <= 0)
			{
				return pollingDaqLists;
			}
			// A rate of 100 gives a period of 10. Find then takes the first, and so slowest,
			// sorted list whose interval is at most 10, i.e. the slowest list at least as fast as
			// requested.
			double requestedPeriod = samplingRate > 0 ? (1000 / samplingRate) : 0;
			var nextDaqList = sortedDaqLists.Find(p => p.SampleInterval <= requestedPeriod);
			double currentPeriod = nextDaqList != null ? nextDaqList.SampleInterval : 0;
			double currentSamplingRate = currentPeriod > 0 ? (1000d / currentPeriod) : 0;
			// No such list exists when the rate is zero or below (stored intervals are positive)
			// or when every list is slower than requested; the else branch handles these.
			if (currentSamplingRate > 0)
			{
				var syncEqualSamplingRateDaqLists = new List<IDaqList>();
				var syncGreaterSamplingRateDaqLists = new List<IDaqList>();
				var syncSmallerSamplingRateDaqLists = new List<IDaqList>();
				var asyncEqualSamplingRateDaqLists = new List<IDaqList>();
				var asyncGreaterSamplingRateDaqLists = new List<IDaqList>();
				var asyncSmallerSamplingRateDaqLists = new List<IDaqList>();

				foreach (IDaqList daqList in sortedDaqLists)
				{
					double currentDaqListSamplingRate = 1000d / daqList.SampleInterval;
					double samplingRateDelta = Math.Abs(currentDaqListSamplingRate - currentSamplingRate);
					switch (daqList.DaqType)
					{
						case CALVETIX.Shared.Types.DaqType.TimeSync:
							// Equality uses a relative tolerance of 1e-7 on the rates. Example:
							// sync intervals 100, 10, 1 with a rate of 50 give current rate 100,
							// so 10 is equal, 1 is faster and 100 is slower.
							if ((samplingRateDelta / currentSamplingRate) < 0.0000001)
							{
								syncEqualSamplingRateDaqLists.Add(daqList);
							}
							else if (currentDaqListSamplingRate > currentSamplingRate)
							{
								syncGreaterSamplingRateDaqLists.Add(daqList);
							}
							else
							{
								syncSmallerSamplingRateDaqLists.Add(daqList);
							}
							break;

						case CALVETIX.Shared.Types.DaqType.AngularSync:
							if ((samplingRateDelta / currentSamplingRate) < 0.0000001)
							{
								asyncEqualSamplingRateDaqLists.Add(daqList);
							}
							else if (currentDaqListSamplingRate > currentSamplingRate)
							{
								asyncGreaterSamplingRateDaqLists.Add(daqList);
							}
							else
							{
								asyncSmallerSamplingRateDaqLists.Add(daqList);
							}
							break;

						default:
							break;
					}
				}

				// Result order: equal-rate lists (sync before angular), then faster lists, then
				// slower ones. The example above yields intervals 10, 1, 100.
				foreach (IDaqList daqlist in syncEqualSamplingRateDaqLists)
				{
					daqLists.Add(daqlist);
				}
				foreach (IDaqList daqlist in asyncEqualSamplingRateDaqLists)
				{
					daqLists.Add(daqlist);
				}

				AddFasterDaqLists(syncGreaterSamplingRateDaqLists, asyncGreaterSamplingRateDaqLists, daqLists);
				AddSlowerDaqLists(syncSmallerSamplingRateDaqLists, asyncSmallerSamplingRateDaqLists, daqLists);
			}
			else
			{
				// Lists of other DaqType values are ignored here.
				var syncDaqLists = new List<IDaqList>();
				var asyncDaqLists = new List<IDaqList>();
				foreach (IDaqList daqList in sortedDaqLists)
				{
					switch (daqList.DaqType)
					{
						case DaqType.TimeSync:
							syncDaqLists.Add(daqList);
							break;

						case DaqType.AngularSync:
							asyncDaqLists.Add(daqList);
							break;

						default:
							break;
					}
				}

				// With no rate, lists run slowest to fastest. With a rate faster than every list,
				// the fastest comes first.
				if (samplingRate <= 0)
				{
					AddFasterDaqLists(syncDaqLists, asyncDaqLists, daqLists);
				}
				else
				{
					AddSlowerDaqLists(syncDaqLists, asyncDaqLists, daqLists);
				}
			}

			if (pollingDaqLists.Count > 0)
			{
				foreach (IDaqList daqlist in pollingDaqLists)
				{
					daqLists.Add(daqlist);
				}
			}
			return daqLists;
		}


		private IList<IDaqList> FindDaqListsByName(string daqListName)
		{
			return FindDaqListsByNameFromList(sortedDaqLists, daqListName);
		}

		/// <summary>
		/// Returns null, not an empty list, when the input is empty or the name is null or empty.
		/// </summary>
		public static IList<IDaqList> FindDaqListsByNameFromList(List<IDaqList> daqLists, string daqListName)
		{
			List<IDaqList> foundDaqLists = null;
			if (daqLists.Count < 1) { return foundDaqLists; }

			if (!string.IsNullOrEmpty(daqListName))
			{
				foundDaqLists = daqLists.FindAll(p =>
				{
					// An importer list with a non-empty ListKey is matched on that key only;
					// others are matched on Name. Both use case-sensitive ordinal equality.
					return p is IDaqListImporter && !string.IsNullOrEmpty(((IDaqListImporter)p).ListKey)
						? ((IDaqListImporter)p).ListKey.Equals(daqListName)
						: p.Name.Equals(daqListName);
				});
			}
			return foundDaqLists;
		}

		/// <summary>
		/// Searches the shared sortedDaqLists, so it reflects whatever AddDaqList has collected.
		/// </summary>
		private IList<IDaqList> FindDaqListsByNameAndEventNumberAndListNumber(IDaqList daqList)
		{
			return FindDaqListsByNameAndEventNumberAndListNumberFromList(sortedDaqLists, daqList);
		}
		#endregion FindDaqLists
	}
}
