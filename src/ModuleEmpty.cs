/*
 * Window module with no members of its own.
 */
using UnityEngine;

public class ModuleEmpty : WindowModule {

}
