/*
 * Joins a sensor database with a favourites store: catalogue calls pass straight to the database,
 * favourite calls to the favourites object, and the favourite list is built by walking the
 * database's types and instances, so it holds only sensors still in the database.
 */
using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The sensor database joined with the favourites file.
    /// </summary>
    public class SensorDatabaseWithFavoriteList : ISensorDatabaseWithFavorites
    {
        private readonly SensorDatabaseXML database;
        private readonly SensorDatabaseXMLFavorites favorites;

        public SensorDatabaseWithFavoriteList(SensorDatabaseXML database, SensorDatabaseXMLFavorites favorites)
        {
            this.database = database;
            this.favorites = favorites;
        }

        /// <summary>
        /// The favourite types and instances, in database order.
        /// </summary>
        public List<ISensorSpec> FavoriteSensorList
        {
            get
            {
                // A new list is built on each read, so adding to or removing from it does not
                // change the favourites.
                var list = new List<ISensorSpec>();
                foreach (IBaseSensor sensor in database.SensorList)
                {
                    // Each type, if it is a favourite, comes right before its favourite instances.
                    // An instance is listed even when its type is not a favourite: type A (not a
                    // favourite) with instances 1 and 2, where 2 is a favourite, gives [2].
                    if (favorites.Contains(sensor))
                        list.Add(sensor);
                    list.AddRange(sensor.SpecificSensors.FindAll(favorites.Contains));
                }
                return list;
            }
        }

        public bool IsFavorite(ISensorSpec sensor) { return favorites.Contains(sensor); }
        public void AddToFavoriteList(ISensorSpec sensor) { favorites.Add(sensor); }
        public void RemoveFromFavoriteList(ISensorSpec sensor) { favorites.Remove(sensor); }
        public void ReadFavoriteList() { favorites.Read(); }
        public void WriteFavoriteList() { favorites.Write(); }

        public List<IBaseSensor> SensorList { get { return database.SensorList; } }
        public int Count { get { return database.Count; } }
        public IBaseSensor this[int index] { get { return database[index]; } }
        public IEnumerator GetEnumerator() { return database.GetEnumerator(); }
        public bool AddSensor(ref ISpecificSensor newSpecSensor) { return database.AddSensor(ref newSpecSensor); }
        public bool AddOrReplaceSensor(ISpecificSensor newSpecSensor) { return database.AddOrReplaceSensor(newSpecSensor); }
        public bool RemoveSensor(ISpecificSensor entry) { return database.RemoveSensor(entry); }
        public void SaveUserSensorsToFile(string fileName) { database.SaveUserSensorsToFile(fileName); }
        public void SaveTedsSensorsToFile(string fileName) { database.SaveTedsSensorsToFile(fileName); }
    }
}
