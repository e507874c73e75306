/*
 * Allows a transition out of or into a trick only when that trick's group appears in the
 * configured source or destination list respectively.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalvevex
{

  public class GroupTransitionValidator : TransitionValidator
  {
    [SerializeField]
    protected List<TrickGroup> _validSourceGroups;

    [SerializeField]
    protected List<TrickGroup> _validDestinationGroups;

    public override bool CanTransitionFrom(TrickDefinition def)
    {
      return Validate(def, _validSourceGroups);
    }

    public override bool CanTransitionTo(TrickDefinition def)
    {
      return Validate(def, _validDestinationGroups);
    }

    /// <summary>
    /// Looks up the trick's group once and scans the list for it, so an empty list rejects every
    /// trick.
    /// </summary>
    bool Validate(TrickDefinition def, List<TrickGroup> groupList)
    {
      TrickGroup group = TrickGroupUtil.GetTrickGroup(def);
      for(int i=0;i<groupList.Count;i++)
      {
        if(groupList[i] == group)
          return true;
      }

      return false;
    }
  }
}
