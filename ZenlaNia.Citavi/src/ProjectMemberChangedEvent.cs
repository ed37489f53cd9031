/*
 * Event arguments carrying the contact whose project membership changed and the kind of change.
 */
using System;
namespace ZenlaNia.Citavi;


public class ProjectMemberChangedEvent: EventArgs
{
    public ContactInfo Contact;
    public ProjectMemberChangedType ChangedType;

    internal ProjectMemberChangedEvent(ContactInfo contact, ProjectMemberChangedType changedType)
    {
        Contact = contact;
        ChangedType = changedType;
    }
}
