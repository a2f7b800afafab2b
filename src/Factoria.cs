/// <summary>
/// Fixed registry of 70 GameObject slots that hands out integer indices. Add fills slots in order
/// until indice reaches 70. After that it reuses the first slot freed by Remove, or returns -1 when
/// none is free.
/// </summary>
[System.Serializable]
public class Factoria {
	private int tamFactoria;
	private UnityEngine.GameObject[] objetos;
	private bool[] celdas;
	private int contador;
	private int indice;
	
	public Factoria (  ) {
		tamFactoria = 70;
		objetos = new UnityEngine.GameObject[tamFactoria];
		celdas = new bool[tamFactoria];
		for (int i = 0; i < tamFactoria; i++) {
			celdas[i] = true;
		}
	}
	
	public virtual int Add ( UnityEngine.GameObject go ) {
		int i = 0;
		contador++;
		bool encontrada = false;
		if (indice >= tamFactoria) {
			for (i = 0; i < tamFactoria; i++) {
				if (celdas[i]) {
					celdas[i] = false;
					objetos[i] = go;
					encontrada = true;
					break;
				}
			}
			// Example: with all 70 slots handed out and slot 5 removed, the scan returns 5.
			return encontrada ? i : -1;
		}
		else {
			objetos[indice] = go;
			celdas[indice] = false;
			indice++;
			return indice - 1;
		}
	}
	
	public virtual void Remove ( int ind ) {
		celdas[ind] = true;
	}
	
	public virtual UnityEngine.GameObject Get ( int ind ) {
		// A freed slot returns null even though the array still holds the old reference.
		return celdas[ind] ? null : objetos[ind];
	}
	
	public virtual int GetSizeFactoria (  ) {
		return tamFactoria;
	}
	
	public virtual int GetFreePositions (  ) {
		int counter = 0;
		for (int i = 0; i < tamFactoria; i++) {
			if (celdas[i])
				counter++;
		}
		return counter;
	}
}
