/*
 * Groups vectors that share one time axis x. It wraps each plain Signal in an
 * IndirectIndexedSignal over x and adopts existing IndirectIndexedSignals. It listens to their X
 * vectors so that x's DigitsAfterDecimalPoint follows the largest value among them, and it
 * detaches in Dispose.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.IPEmotion.DataPool
{
	public class SharedTimeComponentObject : DataObject
	{
		readonly NumericVector x;
		readonly List<INumericVector> vectors = new List<INumericVector>();
		bool disposed;
		
		public SharedTimeComponentObject(NumericVector x, List<ISignal> signals) : this(x, signals, false)
		{
		}
		
		/// <summary>
		/// Only Signal and IndirectIndexedSignal items are used; any other ISignal in the list is
		/// skipped.
		/// </summary>
		public SharedTimeComponentObject(NumericVector x, List<ISignal> signals, bool round)
		{
			this.x = x;

			foreach(Signal signal in signals.OfType<Signal>())
			{
				vectors.Add(new IndirectIndexedSignal(x, signal, round));
				signal.X.Changed += OnOriginalXVectorChanged;
			}

			foreach (IndirectIndexedSignal indirectIndexedSignal in signals.OfType<IndirectIndexedSignal>())
			{
				vectors.Add(indirectIndexedSignal);
				var node = indirectIndexedSignal.X as DataNode;
				if (node != null)
				{
					node.Changed += OnOriginalXVectorChanged;
				}
			}

			// A synthetic DigitsAfterDecimalPoint change sets x's initial precision through the
			// same handler.
			OnOriginalXVectorChanged(this, new DataNode.ChangedEventArgs(new[]
			{
				DataNode.Change.CreateForModification(new DataNode.PropertyModificationDetails("DigitsAfterDecimalPoint", -1))
			}));
		}

		/// <summary>
		/// Adopts the vectors as given, with no event subscriptions or initial precision sync.
		/// </summary>
		public SharedTimeComponentObject(NumericVector x, List<INumericVector> vectors)
		{
			this.x = x;
			foreach(var vector in vectors)
			{
				this.vectors.Add(vector);
			}
		}

		/// <summary>
		/// Ignores every change except DigitsAfterDecimalPoint; if the inner X vectors have 2, 3
		/// and 1 digits, x gets 3.
		/// </summary>
		private void OnOriginalXVectorChanged(object sender, DataNode.ChangedEventArgs e)
		{
			if (e.Changes.Select(change => change.Details)
						.OfType<DataNode.PropertyModificationDetails>()
						.Any(details => details.Name == "DigitsAfterDecimalPoint"))
			{
				x.DigitsAfterDecimalPoint = vectors.OfType<IndirectIndexedSignal>().Select(
																signal => signal.InnerSignal.X.DigitsAfterDecimalPoint).Max();
			}
		}

		/// <summary>
		/// The flag makes cleanup run once, but base.Dispose is still called on every call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(!disposed)
			{
				foreach (IndirectIndexedSignal indirectIndexedSignal in vectors.OfType<IndirectIndexedSignal>())
				{
					indirectIndexedSignal.InnerSignal.X.Changed -= OnOriginalXVectorChanged;
					indirectIndexedSignal.Dispose();
				}
				vectors.Clear();
				disposed = true;
			}
			base.Dispose(disposing);
		}

		public INumericVector X		{	get { return x;			}	}
		public List<INumericVector> Vectors	{	get { return vectors;	}	}
		/// <summary>
		/// Returns 0 when there is no X vector.
		/// </summary>
		public int Count
		{
			get
			{
				int count = 0;
				if(X != null)
				{
					count = X.Count;
				}
				return count;
			}
		}


		/// <summary>
		/// Clears only the indirect signals, not x or other vectors.
		/// </summary>
		public override void Clear()
		{
			foreach(IndirectIndexedSignal indirectIndexedSignal in vectors.OfType<IndirectIndexedSignal>())
			{
				indirectIndexedSignal.Clear();
			}
		}

		/// <summary>
		/// Reads fall back from this object's reference to x's, then to the first vector with one.
		/// Writes turn null into an empty string and overwrite only nodes whose reference is
		/// already non-empty.
		/// </summary>
		public override string Reference
		{
			get
			{
				if(!string.IsNullOrEmpty(base.Reference))
				{
					return base.Reference;
				}
				DataNode signalXDataNode = X as DataNode;
				if(signalXDataNode != null && !string.IsNullOrEmpty(signalXDataNode.Reference))
				{
					return signalXDataNode.Reference;
				}
				foreach(DataNode node in Vectors.OfType<DataNode>().Where(node => !string.IsNullOrEmpty(node.Reference)))
				{
					return node.Reference;
				}
				return string.Empty;
			}
			set
			{
				if(value == base.Reference)
				{
					return;
				}
				string usedValue = value;
				if(string.IsNullOrEmpty(usedValue))
				{
					usedValue = string.Empty;
				}
				base.Reference = usedValue;
				DataNode signalXDataNode = X as DataNode;
				if(signalXDataNode != null && !string.IsNullOrEmpty(signalXDataNode.Reference))
				{
					signalXDataNode.Reference = usedValue;
				}
				foreach(DataNode node in Vectors.OfType<DataNode>().Where(node => !string.IsNullOrEmpty(node.Reference)))
				{
					node.Reference = usedValue;
				}
			}
		}

		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				return null;
			}
		}

		public override string HierarchieToScriptCode()
		{
			return string.Empty;
		}

		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			return string.Empty;
		}
	}
}
