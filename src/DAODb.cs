/*
 * DAODb adds no members; every storage call it answers comes from DAOLite.
 */
using UnityEngine;

public class DAODb : DAOLite {
}
