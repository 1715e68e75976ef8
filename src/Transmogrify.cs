using UnityEngine;

//The main purpose of this script is to transmogrify into a new GameObject 
//and randomize its rotational look

public class Transmogrify : MonoBehaviour
{
    public GameObject objectToInstantiate;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    //The primary purpose of this function is to:
    //     1. Instantiate the serialized object
    //     2. Place it at the given spawning position
    //     3. Randomize the object's Euler rotation around the Y axis
    public void Transmogrify_GameObject(Vector3 spawningPosition)
    {
        // The object is created with no parent and then moved, so spawningPosition is in world
        // space.
        GameObject instantiatedItem = Instantiate(objectToInstantiate);
        instantiatedItem.transform.position = spawningPosition;
        // Only the Y axis is turned, so the object stays upright. For example, 90 gives a quarter
        // turn.
        instantiatedItem.transform.rotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
    }
}
