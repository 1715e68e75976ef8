/*
 * Unity component whose Awake, Start and Update bodies are empty, so it does no work.
 */
using UnityEngine;

public class SetUpScene_Manager : MonoBehaviour
{


    void Awake()
    {
      
    }


    void Start()
    {

    }


    void Update()
    {

    }



  
}// class
