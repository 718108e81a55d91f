using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
    // Gives random values without repeating one until randomRule.Reset() (or until every value has been given:
    // then a new round starts by itself). Values blocked with addBlock are never given until Reset.
    public class Randomizer
    {
        public RandomRule randomRule;
        bool repeat;

        // Indices into items: 0 .. items.Count - 1.
        public Randomizer(ICollection items, bool repeat = false) : this(0, items.Count - 1, repeat)
        {
        }

        // Values min .. max, max included. With repeat, values are drawn freely, without the rule.
        public Randomizer(int min, int max, bool repeat = false) : this(new RandomRule(), min, max, repeat)
        {
        }

        Randomizer(RandomRule rule, int min, int max, bool repeat)
        {
            randomRule = rule;
            randomRule.setRange(min, max);
            this.repeat = repeat;
        }

        public static Randomizer CreateRandomizer<TRule>(ICollection items, bool repeat = false) where TRule : RandomRule, new()
        {
            return new Randomizer(new TRule(), 0, items.Count - 1, repeat);
        }

        // With repeat (here or in the constructor) any value of the range, else the rule's next value.
        public int getRandom(bool repeat = false)
        {
            if (repeat || this.repeat)
            {
                return randomRule.any();
            }
            return randomRule.next();
        }
    }

    // The default rule: no value twice in a round; when none is left, a new round starts.
    public class RandomRule
    {
        protected List<int> values = new List<int>();
        protected List<int> given = new List<int>();
        protected List<int> blocked = new List<int>();

        public void setRange(int min, int max)
        {
            values.Clear();
            for (int v = min; v <= max; v++)
            {
                values.Add(v);
            }
        }

        public bool hasNumbersLeft()
        {
            return left().Count > 0;
        }

        public void Reset()
        {
            given.Clear();
            blocked.Clear();
        }

        public void addBlock(int value)
        {
            blocked.Add(value);
        }

        public int any()
        {
            return values[Random.Range(0, values.Count)];
        }

        public int next()
        {
            List<int> candidates = left();
            if (candidates.Count == 0)
            {
                candidates = newRound();
            }
            int value = candidates[Random.Range(0, candidates.Count)];
            given.Add(value);
            return value;
        }

        protected List<int> left()
        {
            return values.FindAll(v => !given.Contains(v) && !blocked.Contains(v));
        }

        // Forgets what was given (blocks stay); when everything is blocked, any value may come.
        protected virtual List<int> newRound()
        {
            given.Clear();
            List<int> candidates = left();
            return candidates.Count > 0 ? candidates : new List<int>(values);
        }
    }
}
