using UnityEngine;

namespace EduUtils.Visual
{
    // Shows a number with one digit sequence (children 0..9) per digit, numbers[0] the leftmost and the last one the
    // units; digits left of the number's first one are hidden.
    public class ObjectSequenceNumberDisplay : MonoBehaviour
    {
        public ObjectSequence[] numbers;
        [SerializeField]
        int number;

        public int currentNumber
        {
            get { return number; }
            set { setNumber(value); }
        }

        public void setNumber(int n)
        {
            number = n;
            int rest = Mathf.Abs(n);
            for (int i = numbers.Length - 1; i >= 0; i--)
            {
                numbers[i].gameObject.SetActive(rest > 0 || i == numbers.Length - 1);
                numbers[i].setCurrentChildIndex(rest % 10);
                rest /= 10;
            }
        }
    }
}
