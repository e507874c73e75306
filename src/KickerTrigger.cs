/*
 * Marks a child object with the body part and sub-part used for bone lookups.
 */
namespace Zalvevex {
  using Zalvevex.Common;
  public class KickerTrigger : Base {
    public BodyPart bodyPart;
    public SubBodyPart subBodyPart;
  }
}
