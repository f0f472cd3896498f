/*
 * Caches its third child at Awake. A tenth of a second after Start, it moves itself to sibling
 * index 4 and deactivates. Whenever it is enabled again, it reactivates that child.
 */
using UnityEngine;
using UI;

public class FixLoadCPUToddlerMenu : MonoBehaviour
{
    // kostil parent number input overlap
    private GameObject parentInputNimbers;

    private void OnEnable()
    {

        parentInputNimbers.SetActive(true);

    }

    /// <summary>
    /// Awake runs before the first OnEnable, so the child is cached before OnEnable uses it; the
    /// object needs at least three children.
    /// </summary>
    private void Awake()
    {
        parentInputNimbers = transform.GetChild(2).gameObject;
    }

    
    private void Start()
    {
        Invoke("DefaultStateUI", 0.1f);
    }

    private void DefaultStateUI()
    {

        transform.SetSiblingIndex(4);

        gameObject.SetActive(false);

    }
}
