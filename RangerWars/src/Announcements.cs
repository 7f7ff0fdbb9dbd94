/*
 * Names six announcement kinds as plain enum values, with no behavior attached.
 */
namespace RangerWars
{
    enum Announcements{ KillingSpree, Rampage, Massacre, Doublekill, Triplekill, Overkill };
}
