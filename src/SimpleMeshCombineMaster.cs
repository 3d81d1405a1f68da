/*
 * Holds a single lightmap UV flag and defines no behaviour.
 */
using UnityEngine;
using VacuumShaders;
using VacuumShaders.TerrainToMesh;

public class SimpleMeshCombineMaster : MonoBehaviour 
{
	public bool generateLightmapUV;
}
