using System.Collections.Generic;

namespace EduUtils.GameUtil.RandomizerRules
{
    // Never runs out: each round gives every value once, and a new round never starts with the value just given.
    public class SemiRandom : RandomRule
    {
        protected override List<int> newRound()
        {
            int last = given.Count > 0 ? given[given.Count - 1] : int.MinValue;
            List<int> candidates = base.newRound();
            if (candidates.Count > 1)
            {
                candidates.Remove(last);
            }
            return candidates;
        }
    }
}
