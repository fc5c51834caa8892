// Stands for the online database asset that PlayerUI names in a using line; nothing of it is called.
namespace DatabaseControl { }
