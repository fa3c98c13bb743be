/*
 * The feature reads buttons through Pressed and Repeated, does nothing while IsActive is false,
 * and sets Blocking while it is open.
 */
namespace MellaLix.Infrastructure
{
    public interface IPadInput
    {
        bool IsActive { get; }
        bool Blocking { get; set; }
        bool Pressed(string button);
        bool Repeated(string button);
    }
}
