/*
 * Sets the zoom of the first camera from how far the characters spread out horizontally. Update
 * takes the largest absolute CenterX among G.ListOfArcanians, adds a margin of 50 and passes the
 * result to Zoom as a half width. Zoom clamps that half width to between 225 and 300. It then
 * writes a view rectangle with the world's aspect ratio, centered on the world's center, into
 * G.mCameras[0].
 */
using System;
using XNACS1Lib;
using Microsoft.Xna.Framework;

using MibeVia._Global;


namespace MibeVia._Utility
{
    public class WorldCamera
    {
        public WorldCamera(Vector2 focusCenter, float worldWidth)
        {
            Vector2 cameraPosition = new Vector2();

            // Scales the height by the world's height-to-width ratio so the view keeps its
            // proportions.
            float worldHeight = worldWidth * XNACS1Base.World.WorldDimension.Y / XNACS1Base.World.WorldDimension.X;

            cameraPosition.X = focusCenter.X - worldWidth / 2;
            cameraPosition.Y = focusCenter.Y - worldHeight / 2;

        }


        public void Update()
        {
            // Starts at 0, so with no characters Zoom receives 0 and falls back to the narrowest
            // view.
            float cameraDzoom = 0f;

            for (int i = 0; i < G.ListOfArcanians.Count; i++)
                if (Math.Abs(G.ListOfArcanians[i].CenterX) + 50 > cameraDzoom)
                    cameraDzoom = Math.Abs(G.ListOfArcanians[i].CenterX) + 50f;

            Zoom(cameraDzoom);
        }


        public void Zoom(float deltaX)
        {
			// Half widths below 225 become 225 and above 300 become 300; e.g. a character at X
			// -280 gives 330, which is clamped to 300, so the view is 600 wide.
			if (deltaX*2f < 450f)
				deltaX = 225f;
			else if (deltaX*2f > 600f)
				deltaX = 300f;

            // new camera width and height after zoom
            float zoomWidth = deltaX * 2;
            // Height follows the world's aspect ratio so the view is not stretched.
            float zoomHeight = zoomWidth * (XNACS1Base.World.WorldDimension.Y / XNACS1Base.World.WorldDimension.X);

            // camera's delta x and y for zoom out
            float deltaCameraX = 0.5f * (zoomWidth - XNACS1Base.World.WorldDimension.X);
            // Min is WorldMin minus half the size difference, which equals the world's center
            // minus half the zoomed size.
            float deltaCameraY = 0.5f * (zoomHeight - XNACS1Base.World.WorldDimension.Y);

            // camera min points after zoom
            Vector2 zoomCameraMin = (XNACS1Base.World.WorldMin - new Vector2(deltaCameraX, deltaCameraY));

            
            // camera's delta x and y for zoom in
            float deltaCameraMaxX = 0.5f * (zoomWidth + XNACS1Base.World.WorldDimension.X);
            // Max is WorldMin plus half of (zoom plus world size), which equals the world's center
            // plus half the zoomed size, so the view stays centered.
            float deltaCameraMaxY = 0.5f * (zoomHeight + XNACS1Base.World.WorldDimension.Y);

            // camera max points after zoom
            Vector2 zoomCameraMax = XNACS1Base.World.WorldMin + new Vector2(deltaCameraMaxX, deltaCameraMaxY);  

            // set zoomed camera
            G.mCameras[0].ViewMin = zoomCameraMin;
            // Only camera 0 is changed by this method.
            G.mCameras[0].ViewMax = zoomCameraMax;      
        }
    }
}
