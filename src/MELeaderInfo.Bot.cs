/*
 * Holds the fixed profile of a computer-controlled leaderboard entry: a name key, score, avatar
 * index and car setup. The constructor loads the avatar texture at once, and LoadImage can be
 * called again to reload it from the avatar index.
 */
using System;
using DataModel.DataSpace;
using UnityEngine;


public partial class MELeaderInfo {
    [Serializable] 
    public class Bot {

        public string localizationName;
        public int points;
        public int avatarIndex;
        public CarId currentCarId;
        public ColorId currentCarColorId;
        public VinylId currentCarVinylId;

        [HideInInspector] public UnityEngine.Texture2D icon = null;

        public Bot(string localizationName, int points, int avatarIndex, CarId currentCarId, ColorId currentCarColorId, VinylId currentCarVinylId) {
            this.avatarIndex = avatarIndex;
            this.localizationName = localizationName;
            this.points = points;
            this.currentCarId = currentCarId;
            this.currentCarColorId = currentCarColorId;
            this.currentCarVinylId = currentCarVinylId;
            LoadImage();
        }


        public void LoadImage() {
            // The path is MapsBotsIcons/ plus the index, so index 3 loads MapsBotsIcons/3. A
            // missing or non-texture resource leaves icon null.
            icon = Resources.Load("MapsBotsIcons/" + avatarIndex.ToString()) as Texture2D;
        }
    }
}
