/*
 * Builds the brick grid for the current world and level, spawning one block every 0.01 s in a
 * coroutine. The world number sets the row's x range and the level number sets the row count. Each
 * block gets a random material whose index also sets its health. numberOfBlocks counts spawned
 * blocks, and GameManager decrements it to detect a win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockGenerator : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float horizontalDistanceBetweenBlocks;
    public float verticalDistanceBetweenBlocks;
    public int numberOfRows;
    public int numberOfBlocks;
    public Vector3 startPosition;
    public Vector3 currentPosition;
    public GameObject blockPrefab;

    public Material[] blockMaterials;
    public Material blockHitMaterial;
    Renderer renderer;

    // Use this for initialization
    void Awake()
    {
        // Worlds 1, 2 and 3 widen the row; any other number keeps the inspector values.
        if(GameManager.Instance._World.WorldNumber==1)
        {
            minX=-5.5f;
            maxX=6f;
        }
        
        if(GameManager.Instance._World.WorldNumber==2)
        {
            minX=-8.5f;
            maxX=9f;
        }else if(GameManager.Instance._World.WorldNumber==3)
        {
            minX=-10.5f;
            maxX=11f;
        }

        startPosition=new Vector3(minX, startPosition.y, startPosition.z);
        StartCoroutine(InstantiateBricks());
    }

    IEnumerator InstantiateBricks()
    {
        currentPosition=startPosition;
        numberOfRows=GameManager.Instance._Level.LevelNumber*2;

        for (int i = 0; i < numberOfRows; i++)
        {
            // With minX -5.5, maxX 6 and a spacing of 1.5, a row holds eight blocks, the last at x
            // = 5.
            while (currentPosition.x <= maxX)
            {
                GameObject block=Instantiate(blockPrefab);
                block.transform.parent=transform;
                block.transform.localPosition=currentPosition;
                currentPosition.x+=horizontalDistanceBetweenBlocks;

                //block color changing
                renderer=block.GetComponent<Renderer>();
                // Random.Range with ints excludes the top, so world 2 picks index 0 to 2 and
                // health 50, 100 or 150.
                int materialIndex=Random.Range(0,GameManager.Instance._World.WorldNumber+1);
                renderer.material=blockMaterials[materialIndex];
                
                block.GetComponent<Block>().initialHealth=(materialIndex+1)*50;

                numberOfBlocks++;

                yield return new WaitForSeconds(0.01f);
            }

            currentPosition.x=startPosition.x;
            currentPosition.y-=verticalDistanceBetweenBlocks;
        }
    }
}
