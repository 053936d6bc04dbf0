/*
 * Serves the bitmaps for channel, data object and classification kinds. Each property reads its
 * Resources bitmap on the first call, stores it in a static field, and returns that same object on
 * later calls. The fields are static and shared by the whole process, so callers share the cached
 * instance of each bitmap.
 */
using System.Drawing;
namespace CALVETIX.IPEmotion.DataPool.Properties
{
	internal class CachedBitmapResources
	{
		/// <summary>
		/// The backing fields start null. A null field is what triggers the load, so assigning null
		/// to one makes the next read fetch from Resources again.
		/// </summary>
		private static Bitmap imageAnalogChannel16;
		internal static Bitmap imageAudio16;
		internal static Bitmap imageBlockChannel16;
		internal static Bitmap imageDigitalChannel16;
		internal static Bitmap imageFormula16;
		internal static Bitmap imageGPS16;
		internal static Bitmap imageSignal16;
		internal static Bitmap imageStorageGroup16;
		internal static Bitmap imageTextChannel16;
		internal static Bitmap imageTimeChannel16;
		internal static Bitmap imageTraffic16;
		internal static Bitmap imageVideo16;
		internal static Bitmap imageVideoNoValue;
		/// <summary>
		/// These fields drop the image prefix used above, but their properties cache them in the
		/// same way.
		/// </summary>
		internal static Bitmap operationsDataGroup;
		internal static Bitmap dataObjectNumber;
		internal static Bitmap dataObjectText;
		internal static Bitmap classificationSampleCount;
		internal static Bitmap classificationCompoundSampleCount;
		internal static Bitmap classificationTimeAtLevel;
		internal static Bitmap classificationCompoundTimeAtLevel;
		internal static Bitmap classificationLevelCrossing;
		internal static Bitmap classificationFromToCount;
		internal static Bitmap classificationTransitionMatrix;
		internal static Bitmap classificationRainflow;
		/// <summary>
		/// If the cached field is set, the ?? operator returns it. Otherwise the assignment stores
		/// Resources.AnalogChannel16 and yields it, so loading and returning happen in one
		/// expression.
		/// </summary>
		internal static Bitmap AnalogChannel16
		{
			get
			{
				return CachedBitmapResources.imageAnalogChannel16 ?? (CachedBitmapResources.imageAnalogChannel16 = Resources.AnalogChannel16);
			}
		}
		internal static Bitmap Audio16
		{
			get
			{
				return CachedBitmapResources.imageAudio16 ?? (CachedBitmapResources.imageAudio16 = Resources.Audio16);
			}
		}
		internal static Bitmap BlockChannel16
		{
			get
			{
				return CachedBitmapResources.imageBlockChannel16 ?? (CachedBitmapResources.imageBlockChannel16 = Resources.BlockChannel16);
			}
		}
		internal static Bitmap DigitalChannel16
		{
			get
			{
				return CachedBitmapResources.imageDigitalChannel16 ?? (CachedBitmapResources.imageDigitalChannel16 = Resources.DigitalChannel16);
			}
		}
		/// <summary>
		/// Disposing a bitmap taken from here would leave the cached field pointing at the disposed
		/// object for every later caller, because nothing clears the field.
		/// </summary>
		internal static Bitmap Formula16
		{
			get
			{
				return CachedBitmapResources.imageFormula16 ?? (CachedBitmapResources.imageFormula16 = Resources.Formula16);
			}
		}
		internal static Bitmap GPS16
		{
			get
			{
				return CachedBitmapResources.imageGPS16 ?? (CachedBitmapResources.imageGPS16 = Resources.GPS16);
			}
		}
		internal static Bitmap Signal16
		{
			get
			{
				return CachedBitmapResources.imageSignal16 ?? (CachedBitmapResources.imageSignal16 = Resources.Signal16);
			}
		}
		internal static Bitmap StorageGroup16
		{
			get
			{
				return CachedBitmapResources.imageStorageGroup16 ?? (CachedBitmapResources.imageStorageGroup16 = Resources.StorageGroup16);
			}
		}
		internal static Bitmap TextChannel16
		{
			get
			{
				return CachedBitmapResources.imageTextChannel16 ?? (CachedBitmapResources.imageTextChannel16 = Resources.TextChannel16);
			}
		}
		internal static Bitmap TimeChannel16
		{
			get
			{
				return CachedBitmapResources.imageTimeChannel16 ?? (CachedBitmapResources.imageTimeChannel16 = Resources.TimeChannel16);
			}
		}
		internal static Bitmap Traffic16
		{
			get
			{
				return CachedBitmapResources.imageTraffic16 ?? (CachedBitmapResources.imageTraffic16 = Resources.Traffic16);
			}
		}
		internal static Bitmap Video16
		{
			get
			{
				// Video16 and VideoNoValue are cached in separate fields, so reading one never
				// loads the other.
				return CachedBitmapResources.imageVideo16 ?? (CachedBitmapResources.imageVideo16 = Resources.Video16);
			}
		}
		internal static Bitmap VideoNoValue
		{
			get
			{
				return CachedBitmapResources.imageVideoNoValue ?? (CachedBitmapResources.imageVideoNoValue = Resources.VideoNoValue);
			}
		}
		internal static Bitmap OperationsDataGroup
		{
			get
			{
				// OperationsDataGroup reads the resource of the same name, which has no size
				// suffix.
				return CachedBitmapResources.operationsDataGroup ?? (CachedBitmapResources.operationsDataGroup = Resources.OperationsDataGroup);
			}
		}
		internal static Bitmap DataObjectNumber
		{
			get
			{
				// DataObjectNumber and DataObjectText use independent fields, and each is loaded
				// on its own first read.
				return CachedBitmapResources.dataObjectNumber ?? (CachedBitmapResources.dataObjectNumber = Resources.DataObjectNumber);
			}
		}
		internal static Bitmap DataObjectText
		{
			get
			{
				return CachedBitmapResources.dataObjectText ?? (CachedBitmapResources.dataObjectText = Resources.DataObjectText);
			}
		}
		/// <summary>
		/// The classification properties drop the 16 suffix, yet each one reads a resource whose
		/// name ends in 16.
		/// </summary>
		internal static Bitmap ClassificationSampleCount
		{
			get
			{
				return CachedBitmapResources.classificationSampleCount ?? (CachedBitmapResources.classificationSampleCount = Resources.ClassificationSampleCount16);
			}
		}
		internal static Bitmap ClassificationCompoundSampleCount
		{
			get
			{
				return CachedBitmapResources.classificationCompoundSampleCount ?? (CachedBitmapResources.classificationCompoundSampleCount = Resources.ClassificationCompoundSampleCount16);
			}
		}
		internal static Bitmap ClassificationTimeAtLevel
		{
			get
			{
				return CachedBitmapResources.classificationTimeAtLevel ?? (CachedBitmapResources.classificationTimeAtLevel = Resources.ClassificationTimeAtLevel16);
			}
		}
		internal static Bitmap ClassificationCompoundTimeAtLevel
		{
			get
			{
				return CachedBitmapResources.classificationCompoundTimeAtLevel ?? (CachedBitmapResources.classificationCompoundTimeAtLevel = Resources.ClassificationCompoundTimeAtLevel16);
			}
		}
		internal static Bitmap ClassificationLevelCrossing
		{
			get
			{
				return CachedBitmapResources.classificationLevelCrossing ?? (CachedBitmapResources.classificationLevelCrossing = Resources.ClassificationLevelCrossing16);
			}
		}
		/// <summary>
		/// Here the resource name differs further: it is ClassificationFromTo16, without the Count
		/// that the property and field names carry.
		/// </summary>
		internal static Bitmap ClassificationFromToCount
		{
			get
			{
				return CachedBitmapResources.classificationFromToCount ?? (CachedBitmapResources.classificationFromToCount = Resources.ClassificationFromTo16);
			}
		}
		internal static Bitmap ClassificationTransitionMatrix
		{
			get
			{
				return CachedBitmapResources.classificationTransitionMatrix ?? (CachedBitmapResources.classificationTransitionMatrix = Resources.ClassificationTransitionMatrix16);
			}
		}
		/// <summary>
		/// This is the last cached property. A new one needs a static field and a getter that uses
		/// the same ?? pattern.
		/// </summary>
		internal static Bitmap ClassificationRainflow
		{
			get
			{
				return CachedBitmapResources.classificationRainflow ?? (CachedBitmapResources.classificationRainflow = Resources.ClassificationRainflow16);
			}
		}
	}
}
