using System.Runtime.InteropServices;

// The add-on's id (CitaviAddOn.Id): the host keeps the add-on's settings under it, so it must not change between builds.
[assembly: Guid("630dda94-3cd1-4225-93f1-8b4bf96fd1f0")]
