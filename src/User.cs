/*
 * Serializable user record holding an email and an admin flag.
 */
using System;

[Serializable]
public class User
{
	public string email;
	public bool admin;
}
