/*
 * Shows a platform's state through a light and the material in slot 2 of its renderer. The
 * platform is dark and gray at start and after destruction, lit gray when another spawn point is
 * set, and lit green when it becomes the spawn point itself. Both handlers listen to the same
 * SetSpawnPointEvent, and each acts on one side of the comparison with mySpawnTransform, so every
 * enabled platform updates on each broadcast.
 */
using UnityEngine;

public class SpawnPlatform_Lights : MonoBehaviour
{
    public GameObject myLight;

    public Material lampGreenMat;
    public Material lampGrayMat;
    public Material grayMat;

    Material[] newMaterialArray = new Material[2];

    Material[] myMaterial;

    SpawnPlatform_Master spawnPlatformMaster;

    GameEvent_Master gameEventMaster;

    void SetInitialReferences()
    {
        // Renderer.materials gives this renderer its own material instances; the handlers below
        // edit this array in place.
        myMaterial = GetComponent<MeshRenderer>().materials;
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        spawnPlatformMaster = GetComponent<SpawnPlatform_Master>();
    }

    void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.SetSpawnPointEvent += SpawnerActivated;
        gameEventMaster.SetSpawnPointEvent += SpawnerIsActiveSpawnpoint;
        spawnPlatformMaster.DestroyPlatformEvent += SpawnerNonActivated;
    }

    void OnDisable()
    {
        gameEventMaster.SetSpawnPointEvent -= SpawnerActivated;
        gameEventMaster.SetSpawnPointEvent -= SpawnerIsActiveSpawnpoint;
        spawnPlatformMaster.DestroyPlatformEvent -= SpawnerNonActivated;
    }
    void Start()
    {
        // Start runs after OnEnable, so myMaterial is already set when the platform is put into
        // its dark state.
        SpawnerNonActivated();
    }

    void SpawnerNonActivated()
    {
        myLight.SetActive(false);
        // newMaterialArray now refers to the same array as myMaterial, so slot 2 changes in both;
        // the renderer needs at least three material slots.
        newMaterialArray = myMaterial;
        newMaterialArray[2] = grayMat;
        // The renderer shows the changed slot only after the array is assigned back.
        GetComponent<MeshRenderer>().materials = newMaterialArray;
    }

    void SpawnerActivated(Transform transformValue)
    {
        if (transformValue != spawnPlatformMaster.mySpawnTransform)
        {
            myLight.SetActive(true);
            myLight.GetComponent<Light>().color = Color.gray;

            newMaterialArray = myMaterial;
            newMaterialArray[2] = lampGrayMat;

            GetComponent<MeshRenderer>().materials = newMaterialArray;
        }
        
    }

    void SpawnerIsActiveSpawnpoint(Transform transformValue)
    {
        if (transformValue == spawnPlatformMaster.mySpawnTransform)
        {
            myLight.SetActive(true);
            myLight.GetComponent<Light>().color = Color.green;

            newMaterialArray = myMaterial;
            newMaterialArray[2] = lampGreenMat;

            GetComponent<MeshRenderer>().materials = newMaterialArray;
        }
    }
}
