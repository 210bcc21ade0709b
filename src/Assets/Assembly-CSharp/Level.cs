/*
 * Records the position and rotation of every direct child at Awake, so the level's objects can
 * later be moved back and shown or hidden in one call. storeLevelObjects fills levelObjectList
 * with LevelObject records, setInfo copies the count, and resetLevelObjects restores each record.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour
{
    /// <summary>
    /// Holds one LevelObject per direct child present at Awake; children added later are not
    /// tracked.
    /// </summary>
    public ArrayList levelObjectList;

    /// <summary>
    /// Set once at Awake from the list count and not updated afterwards.
    /// </summary>
    public int levelObjectsCount;

    // Use this for initialization
    void Awake()
    {
        levelObjectList = new ArrayList();
        storeLevelObjects();
        setInfo();
    }

    private void storeLevelObjects()
    {
        // Iterating over a Transform visits only its direct children, not their children.
        foreach (Transform t in transform)
        {
            LevelObject lo = new LevelObject();

            lo.gameObject = t.gameObject;

            // World position and Euler angles are copied, so a reset puts each object back at its
            // recorded world placement.
            lo.orgPosition = new Vector3(t.transform.position.x, t.transform.position.y, t.transform.position.z);
            lo.orgRotation = new Vector3(t.transform.rotation.eulerAngles.x, t.transform.rotation.eulerAngles.y, t.transform.rotation.eulerAngles.z);

            addLevelObject(lo);
        }
    }


    private void addLevelObject(LevelObject lo)
    {
        levelObjectList.Add(lo);
    }

    public void resetLevelObjects(bool active)
    {
        foreach (LevelObject lo in levelObjectList)
        {
            // Activation is applied first, for both showing and hiding, and then the pose is
            // restored.
            lo.gameObject.SetActive(active);

            // Velocities are zeroed so that a restored physics object does not keep moving with
            // its last motion.
            if (lo.gameObject.rigidbody != null)
            {
                lo.gameObject.rigidbody.velocity = Vector3.zero;
                lo.gameObject.rigidbody.angularVelocity = Vector3.zero;
            }

            lo.gameObject.transform.position = new Vector3(lo.orgPosition.x, lo.orgPosition.y, lo.orgPosition.z);
            lo.gameObject.transform.rotation = Quaternion.Euler(lo.orgRotation.x, lo.orgRotation.y, lo.orgRotation.z);

        }
    }

    private void setInfo()
    {
        levelObjectsCount = levelObjectList.Count;
    }
}
