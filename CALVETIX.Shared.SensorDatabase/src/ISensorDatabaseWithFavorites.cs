using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor database with a list of favourite sensors kept in its own file.
    /// </summary>
    public interface ISensorDatabaseWithFavorites : ISensorDatabase
    {
        List<ISensorSpec> FavoriteSensorList { get; }

        bool IsFavorite(ISensorSpec sensor);

        void AddToFavoriteList(ISensorSpec sensor);

        void RemoveFromFavoriteList(ISensorSpec sensor);

        void ReadFavoriteList();

        void WriteFavoriteList();
    }
}
