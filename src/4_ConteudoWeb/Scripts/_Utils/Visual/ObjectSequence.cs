using UnityEngine;

namespace EduUtils.Visual
{
    // Shows one of its direct children at a time.
    public class ObjectSequence : MonoBehaviour
    {
        public GameObject[] children;
        int currentChildIndex = -1;

        public int CurrentChildIndex
        {
            get
            {
                findChildren();
                return currentChildIndex;
            }
        }

        public GameObject CurrentChild
        {
            get { return children[CurrentChildIndex]; }
        }

        void Awake()
        {
            findChildren();
        }

        // children are the direct children when the scene gave none; the current one is the first active child.
        void findChildren()
        {
            if (children == null || children.Length == 0)
            {
                children = new GameObject[transform.childCount];
                for (int i = 0; i < children.Length; i++)
                {
                    children[i] = transform.GetChild(i).gameObject;
                }
            }
            if (currentChildIndex < 0)
            {
                currentChildIndex = 0;
                for (int i = children.Length - 1; i >= 0; i--)
                {
                    if (children[i].activeSelf)
                    {
                        currentChildIndex = i;
                    }
                }
            }
        }

        // Leaves child i the only active one.
        public void setCurrentChildIndex(int i)
        {
            findChildren();
            currentChildIndex = i;
            for (int j = 0; j < children.Length; j++)
            {
                children[j].SetActive(j == i);
            }
        }

        public void setRandomCurrentChildIndex()
        {
            findChildren();
            setCurrentChildIndex(Random.Range(0, children.Length));
        }

        // The T component of the current child.
        public T GetCurrentSavedComponent<T>() where T : Component
        {
            return CurrentChild.GetComponent<T>();
        }
    }
}
