namespace CALVETIX.Shared.Model
{
	public delegate int GetNextIDDelegate();

	/// <summary>
	/// This class provides id's for parameter server objects within the
	/// current session. IDs are unique to all saved and referenced objects.
	/// </summary>
	public class IDServer
	{
		/// <summary>
		/// no valid id. used for newly instantiated objects to be taken into kick up.
		/// </summary>
		public const int NO_ID = -1;  
		/// <summary>
		/// no valid id. used for root node
		/// </summary>
		public const int INVALID_ID = 0;

		private int currentId;
		private int startId;

		/// <summary>
		/// The first id handed out is 1, because 0 is reserved as INVALID_ID.
		/// </summary>
		private const int DEFAULT_START_ID = 1;

		public IDServer() : this(IDServer.DEFAULT_START_ID)
		{
			// empty
		}

		public IDServer(int id)
		{
			startId   = id;
			currentId = startId;
		}

		/// <summary>
		/// Returns the current id and then advances, so the first call after construction yields
		/// the start id, e.g. 1, then 2, 3.
		/// </summary>
		public int GetNextId()
		{
			// InvalidID = 0 is never used
			int Id = currentId;
			// A server started at INVALID_ID never advances and keeps returning 0; a negative
			// start such as NO_ID counts up through 0 and will hand it out.
			if (currentId != IDServer.INVALID_ID) 
				++currentId;
			return Id;
		}

		public int CurrentId
		{
			get { return currentId; }
		}

		public int InvalidId
		{
			get { return IDServer.INVALID_ID; }
		}
		
		/// <summary>
		/// Resets the counter, so ids already issued at or above newId can be issued again.
		/// </summary>
		public void SetStartId(int newId)
		{
			startId = newId;
			currentId = startId;
		}
	}
}
