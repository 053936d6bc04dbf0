using System;
using System.Collections.Generic;
using System.Linq;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
	/// <summary>
	/// Class which provides helper methods for the implementation of the Model IBase.ISharedModel interfaces.
	/// </summary>
	public static class SharedModelOperations
	{
		/// <summary>
		/// Returns a name proposal for the contained entity out of the hierarchical structure (references)
		/// to the requested location. If the requested reference part does not exist, an empty string is returned.
		/// </summary>
		/// <param name="reference">References to the entity.</param>
		/// <param name="index">Requested part out of the references. (0 ... hierarchie level = name proposal, greater values = numbers out of hierarchy)</param>
		/// <returns>Name proposal for percentages.</returns>
		public static string GetReferencePart(string reference, int index)
		{
			int startIndex = Settings.ReferenceStartIndex;
			int endIndex = Settings.ReferenceEndIndex;
			string sourceString = reference;
			int indexHierarchie = 0;
			int indexPart = -1;
			int nextIndexPart = 0;

			if (startIndex < endIndex)
			{
				// Search the source string from the begin for the requested reference part
				while (indexHierarchie < index)
				{
					indexPart = sourceString.IndexOf(referencePartSeparator, indexPart + 1);
					
					if (indexPart < 0)
					{
						// not found
						return string.Empty;
					}
					
					nextIndexPart = sourceString.IndexOf(referencePartSeparator, indexPart + 1);
					indexHierarchie++;
				}
			}
			else
			{
				// Search the source string from the end for the requested reference part
				indexPart = sourceString.Length - 1;
				nextIndexPart = sourceString.Length;

				while (indexHierarchie < index)
				{
					nextIndexPart = sourceString.LastIndexOf(referencePartSeparator, nextIndexPart - 1);
					
					if (nextIndexPart < 0)
					{
						// not found
						return string.Empty;
					}
					
					indexPart = sourceString.LastIndexOf(referencePartSeparator, nextIndexPart - 1);
					indexHierarchie++;
				}
			}

			if (nextIndexPart < 0)
			{
				return sourceString.Substring(indexPart + 1);
			}
			else
			{
				return sourceString.Substring(indexPart + 1, nextIndexPart - indexPart - 1);
			}
		}

		/// <summary>
		/// Returns the name of the contained entity out of the hierarchical structure (references)
		/// to the entity.
		/// </summary>
		/// <param name="reference">References to the entity.</param>
		/// <returns>Name of the entity.</returns>
		public static string GetReferenceName(string reference)
		{
			string sourceString = reference;
			int startIndex = Settings.ReferenceStartIndex;
			int endIndex = Settings.ReferenceEndIndex;
			int index = 0;
			int length;

			if (startIndex < endIndex)
			{
				length = sourceString.IndexOf(referencePartSeparator);

				if (length < 0)
				{
					length = sourceString.Length;
				}
			}
			else
			{
				index = sourceString.LastIndexOf(referencePartSeparator) + 1;
				length = sourceString.Length - index;
			}

			if ((index < 0) || (length < 0))
			{
				return string.Empty;
			}

			return sourceString.Substring(index, length);
		}

		/// <summary>
		/// Parses the text to get all markers with any name pattern.
		/// </summary>
		/// <param name="text">Text to parse</param>
		/// <param name="markerList">Marker list</param>
		/// <returns>True if all markers are closed in the string</returns>
		public static bool TryParseNameString(string text, List<string> markerList)
		{
			markerList.Clear();

			bool isMarkerDetected = false;
			int length = text.Length;
			int index = 0;
			int startIndex = 0;

			while (index < length)
			{
				char currentChar = text[index];

				if (currentChar == '"')
				{
					if (isMarkerDetected)
					{
						// End of marker (based on '"')
						string detectedString = text.Substring(startIndex, index - startIndex + 1).Trim();

						if (!string.IsNullOrEmpty(detectedString))
						{
							markerList.Add(detectedString);
						}

						isMarkerDetected = false;
					}
					else
					{
						// Start of marker (based on '"')
						isMarkerDetected = true;
						startIndex = index;
					}
				}

				index++;
			}

			if (isMarkerDetected)
			{
				// Marker not closed
				return false;
			}

			return true;
		}

		/// <summary>
		/// Name Node interface
		/// </summary>
		public interface INodeName
		{
			// Marker
			string SourceMarker { get; }
			string TypeMarker { get; }
			string IndexMarker { get; }
			string DescriptionMarker { get; }
			string FallbackMarker { get; }
		}

		/// <summary>
		/// Markers from name pattern
		/// </summary>
		private const string ParameterMarkerSource = "\"Source\"";
		private const string ParameterMarkerType = "\"Type\"";
		private const string ParameterMarkerDescription = "\"Description\"";
		private const string ParameterMarkerIndex = "\"Index\"";

		/// <summary>
		/// Builds the node name from the xml name pattern
		/// </summary>
		/// <param name="node">Instance of a <see cref="INodeName"/></param>
		/// <param name="namePattern">Name pattern as string</param>
		/// <returns>Name from name pattern</returns>
		public static string BuildNodeNameFromPattern(INodeName node, string namePattern)
		{
			List<string> list = new List<string>();
			bool detected = false;

			// Compute name pattern
			if (TryParseNameString(namePattern, list))
			{
				string name = string.Empty;
				int startIndex = -1;

				// The whole pattern string could be parsed
				// build the real name of this percentage
				for (int i = 0; i < namePattern.Length; i++)
				{
					char currentChar = namePattern[i];

					if (currentChar == '"')
					{
						if (startIndex == -1)
						{
							startIndex = i;
						}
						else
						{
							// String ended
							string subString = namePattern.Substring(startIndex, i - startIndex + 1);

							string parsedText;

							switch (subString)
							{
								case ParameterMarkerSource:
									parsedText = node.SourceMarker;
									detected = true;
									break;
								case ParameterMarkerType:
									parsedText = node.TypeMarker;
									detected = true;
									break;
								case ParameterMarkerIndex:
									parsedText = node.IndexMarker;
									detected = true;
									break;
								case ParameterMarkerDescription:
									parsedText = node.DescriptionMarker;
									detected = true;
									break;
								default:
									parsedText = subString.Substring(1, subString.Length - 2);	// Remove quotation marks
									break;
							}

							name += parsedText;

							startIndex = -1;
						}
					}
					else if (startIndex < 0)
					{
						name += currentChar;
					}
				}

				// Pattern valid, but percentage number not in pattern
				// use kanal index as number, but without any pattern
				if (!detected || string.IsNullOrEmpty(name))
				{
					name = node.FallbackMarker;
				}

				return name;
			}
			else
			{
				// Pattern false, use kanal index into name
				return node.FallbackMarker;
			}
		}

		/// <summary>
		/// Separator of reference parts (lowest level lower part + this separator + the rest of the reference).
		/// </summary>
		/// <value>Separator of the references.</value>
		private static readonly string referencePartSeparator = Settings.ReferenceSeparator;
	}
}
