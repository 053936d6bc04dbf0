/*
 * Keeps pooled copies of channels and limits under two child containers, a ChannelPool and a
 * LimitPool, each created and added on first access if missing. Entries are matched by Name:
 * adding a node whose name is already pooled replaces that entry at the same index, and otherwise
 * the clone is appended. Every pooled copy is cloned with the pool's own IDServer.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using CALVETIX.Shared.Base.ErrorHandling;
	using CALVETIX.IPEmotion.Model;
	using CALVETIX.Shared.Model;
	/// <summary>
	/// A <c>Configuration</c> has an ObjectPool. The ObjectPool contains a ChannelPool and a LimitPool.
	/// </summary>
	public class  ObjectPool : ParamObject
	{
		public const int ModelVersion = 0x00010000;
		/// <summary>
		/// Single ID source shared by the clones put into both pools.
		/// </summary>
		private readonly IDServer idServer = new IDServer(1);
		public ObjectPool()
		{
		}
		/// <summary>
		/// Returns the first ChannelPool child, so reading this property adds a child when none
		/// exists yet, even during a plain lookup.
		/// </summary>
		public ChannelPool ChannelPool
		{
			get
			{
				foreach (ParamObject child in ChildList)
				{
					if (child is ChannelPool)
					{
						return child as ChannelPool;
					}
				}
				ChannelPool cp = new ChannelPool();
				AddChild(cp);
				return cp;
			}
		}
		/// <summary>
		/// Matching is by Name only, and the cast expects every child of the pool to be a Channel.
		/// </summary>
		public bool IsChannelInChannelPool(Channel newChannel)
		{
			for (int i = 0; i < ChannelPool.ChildList.Count; ++i)
			{
				Channel pooledChannel = (Channel)ChannelPool.GetChildAt(i);
				if (pooledChannel.Name == newChannel.Name)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Replacing at the same index keeps the pool order. The replacing clone has its
		/// "visibelFormula" value removed, while a clone appended at the end keeps it.
		/// </summary>
		public void AddChannelToChannelPool(Channel newChannel)
		{
			for (int i = 0; i < ChannelPool.ChildList.Count; ++i)
			{
				Channel pooledChannel = (Channel)ChannelPool.GetChildAt(i);
				if (pooledChannel.Name == newChannel.Name)
				{
					ChannelPool.RemoveChildAt(i);
					Channel tmpNewChannel = newChannel.Clone(idServer) as Channel;
					if (tmpNewChannel.HasValue("visibelFormula"))
					{
						tmpNewChannel.RemoveValue("visibelFormula");
					}
					ChannelPool.InsertChildAt(i, tmpNewChannel);
					return;
				}
			}
			ChannelPool.AddChild(newChannel.Clone(idServer));
		}
		/// <summary>
		/// Returns a new list, so changing the list does not change the pool.
		/// </summary>
		public List<Channel> GetChannelPoolChannelList()
		{
			// Build a list of all objects in the pool
			List<Channel> poolList = new List<Channel>();
			for (int i = 0; i < ChannelPool.ChildList.Count; ++i)
			{
				Channel pooledChannel = (Channel)ChannelPool.GetChildAt(i);
				poolList.Add(pooledChannel);
			}
			return poolList;
		}

		public LimitPool LimitPool
		{
			get
			{
				foreach (ParamObject child in ChildList)
				{
					if (child is LimitPool)
					{
						return child as LimitPool;
					}
				}
				LimitPool lp = new LimitPool();
				AddChild(lp);
				return lp;
			}
		}
		public bool IsLimitInLimitPool(Limit newLimit)
		{
			for (int i = 0; i < LimitPool.ChildList.Count; ++i)
			{
				Limit pooledLimit = (Limit)LimitPool.GetChildAt(i);
				if (pooledLimit.Name == newLimit.Name)
				{
					return true;
				}
			}
			return false;
		}
		public void AddLimitToLimitPool(Limit newLimit)
		{
			for (int i = 0; i < LimitPool.ChildList.Count; ++i)
			{
				Limit pooledLimit = (Limit)LimitPool.GetChildAt(i);
				if (pooledLimit.Name == newLimit.Name)
				{
					LimitPool.RemoveChildAt(i);
					LimitPool.InsertChildAt(i, newLimit.Clone(idServer));
					return;
				}
			}
			LimitPool.AddChild(newLimit.Clone(idServer));
		}
		public List<Limit> GetLimitPoolLimitList()
		{
			List<Limit> poolList = new List<Limit>();

			for (int i = 0; i < LimitPool.ChildList.Count; ++i)
			{
				Limit pooledLimit = (Limit)LimitPool.GetChildAt(i);
				poolList.Add(pooledLimit);
			}

			return poolList;
		}
		/// <summary>
		/// Lists the channels first and then the limits, each in pool order.
		/// </summary>
		public List<AcquisitionNode> GetPoolNodeList()
		{
			List<AcquisitionNode> poolList = new List<AcquisitionNode>();

			for (int i = 0; i < ChannelPool.ChildList.Count; ++i)
			{
				Channel pooledChannel = (Channel)ChannelPool.GetChildAt(i);
				poolList.Add(pooledChannel);
			}

			for (int i = 0; i < LimitPool.ChildList.Count; ++i)
			{
				Limit pooledLimit = (Limit)LimitPool.GetChildAt(i);
				poolList.Add(pooledLimit);
			}

			return poolList;
		}
		/// <summary>
		/// Each node is passed to the RemoveChild of both pools, because the list may mix channels
		/// and limits.
		/// </summary>
		public void RemoveFromPool(IList nodeList)
		{
			foreach (AcquisitionNode node in nodeList)
			{
				ChannelPool.RemoveChild(node);
				LimitPool.RemoveChild(node);
			}
		}
	}
}
