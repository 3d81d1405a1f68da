// Stand-in for the VacuumShaders asset: only the namespaces that SimpleMeshCombineMaster imports.
namespace VacuumShaders.TerrainToMesh
{
}
