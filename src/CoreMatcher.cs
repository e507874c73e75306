/*
 * Forwards AllOf and AnyOf to the generic Matcher for Core entities. Because no Core components
 * are declared, there are no cached single-component matchers here.
 */
using Entitas;

public sealed class CoreMatcher {

    public static IAllOfMatcher<CoreEntity> AllOf(params int[] indices)
    {
        return Matcher<CoreEntity>.AllOf(indices);
    }

    public static IAllOfMatcher<CoreEntity> AllOf(params IMatcher<CoreEntity>[] matchers)
    {
        return Matcher<CoreEntity>.AllOf(matchers);
    }

    public static IAnyOfMatcher<CoreEntity> AnyOf(params int[] indices)
    {
        return Matcher<CoreEntity>.AnyOf(indices);
    }

    public static IAnyOfMatcher<CoreEntity> AnyOf(params IMatcher<CoreEntity>[] matchers)
    {
        return Matcher<CoreEntity>.AnyOf(matchers);
    }
}
