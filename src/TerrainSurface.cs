/*
 * Samples the active terrain's splat map at a world position: GetTextureMix converts x and z into
 * alphamap cells and returns one weight per texture layer, and GetMainTexture picks the layer with
 * the largest weight.
 */
using UnityEngine;

public class TerrainSurface : MonoBehaviour
{

    public static float[] GetTextureMix(Vector3 worldPos)
    {
        Terrain t = Terrain.activeTerrain;

        TerrainData terrainData = t.terrainData;
        Vector3 terrainPos = t.transform.position;

        // For example, on a 1000-unit terrain with a 512-wide alphamap, a point 500 units from the
        // terrain origin maps to cell 256.
        int mapX = (int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth);
        int mapZ = (int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight);

        float[,,] splatmapData = terrainData.GetAlphamaps(mapX, mapZ, 1, 1);

        float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];

        for (int n = 0; n < cellMix.Length; n++)
        {
            cellMix[n] = splatmapData[0, 0, n];
        }
        return cellMix;
    }

    public static int GetMainTexture(Vector3 worldPos)
    {
        float[] mix = GetTextureMix(worldPos);

        float maxMix = 0;
        int maxIndex = 0;

        for (int n = 0; n < mix.Length; ++n)
        {
            if (mix[n] > maxMix)
            {
                maxIndex = n;
                maxMix = mix[n];
            }
        }
        return maxIndex;
    }
}
